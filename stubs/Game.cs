// Stand-in for the game's classes that the plugin calls.
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player m_localPlayer;

    // Set by the game; false unless set.
    public bool morto;
    public bool digitando;

    private void Awake() => m_localPlayer = this;
    public bool IsDead() => morto;
    private bool TakeInput() => !digitando;
    public void Message(MessageHud.MessageType type, string msg) => System.Console.WriteLine("[" + type + "] " + msg);
}

public class MessageHud
{
    public enum MessageType { TopLeft, Center }
}

public class ItemDrop : MonoBehaviour
{
    public bool IsPiece() => gameObject.GetComponent<Piece>() != null;
}

public class Piece : MonoBehaviour { }
public class TombStone : MonoBehaviour { }
public class ItemStand : MonoBehaviour { }
public class ArmorStand : MonoBehaviour { }

public class ZNetView : MonoBehaviour
{
    private bool dono;

    public bool IsValid() => cena.Contains(this);
    public bool IsOwner() => dono;
    public void ClaimOwnership() => dono = true;

    public void Destroy()
    {
        // Only the owner may remove a networked object.
        if (dono)
            Object.Destroy(gameObject);
    }
}
