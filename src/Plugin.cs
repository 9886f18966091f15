/*
 * Adds a key that removes item drops lying on the ground near the local player. Awake binds the
 * settings, and Update checks them each frame: Limpar runs only when the mod is on, the key was
 * pressed, and the player is alive and taking input. Limpar clamps the radius and scans every
 * ItemDrop in the scene. It skips pieces and items under a tombstone, item stand or armor stand,
 * then hands the rest to Apagar, which removes networked objects through their ZNetView and other
 * objects through Unity.
 */
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;
using System.Reflection;

namespace LimpaDrop
{
    [BepInPlugin("jdoe.ClearDrops", "Clear Drops", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private ConfigEntry<bool> Ligado;
        private ConfigEntry<KeyboardShortcut> Tecla;
        private ConfigEntry<float> Raio;

        private void Awake()
        {
            Ligado = Config.Bind("General", "Enabled", true,
                "Clears ground items near you. Only your own game needs this mod.");
            Tecla = Config.Bind("General", "Key", new KeyboardShortcut(KeyCode.F9),
                "Key that clears nearby drops.");
            // The binding accepts any stored value; the 3 to 40 range is applied later in Limpar.
            Raio = Config.Bind("General", "Radius", 12f,
                "Distance in meters. From 3 to 40.");

            Logger.LogInfo("Clear Drops 1.0.1");
        }

        private void Update()
        {
            if (!Ligado.Value)
                return;

            if (!Tecla.Value.IsDown())
                return;

            Player jogador = Player.m_localPlayer;

            if (jogador == null || jogador.IsDead())
                return;

            if (!PodeAgir(jogador))
                return;

            Limpar(jogador);
        }

        private void Limpar(Player jogador)
        {
            float alcance = Raio.Value;

            if (alcance < 3f)
                alcance = 3f;

            if (alcance > 40f)
                alcance = 40f;

            // Squared distances avoid a square root per item. With the default 12 the limit is
            // 144, so an item 10 m away (100) is removed and one 13 m away (169) is kept.
            float alcanceQuadrado = alcance * alcance;
            Vector3 posicao = jogador.transform.position;

            // Each key press searches the whole scene for active drops, so the cost grows with the
            // number of loaded objects.
            ItemDrop[] itens = Object.FindObjectsOfType<ItemDrop>();
            int apagados = 0;

            if (itens != null)
            {
                for (int i = 0; i < itens.Length; i++)
                {
                    ItemDrop item = itens[i];

                    if (item == null)
                        continue;

                    if (item.IsPiece())
                        continue;

                    if (EhProtegido(item))
                        continue;

                    if ((item.transform.position - posicao).sqrMagnitude > alcanceQuadrado)
                        continue;

                    if (Apagar(item.gameObject))
                        apagados++;
                }
            }

            if (apagados == 0)
                jogador.Message(MessageHud.MessageType.Center, "No drops nearby.");
            else
                jogador.Message(MessageHud.MessageType.Center,
                    "Nearby drops cleared. " + apagados + ".");

            Logger.LogInfo("Drops cleared " + apagados);
        }

        private static bool PodeAgir(Player jogador)
        {
            MethodInfo metodo = typeof(Player).GetMethod("TakeInput",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            // If reflection cannot find the method, the key is allowed rather than blocked, while
            // a result that is not a bool counts as no input.
            if (metodo == null)
                return true;

            object resultado = metodo.Invoke(jogador, null);

            return resultado is bool && (bool)resultado;
        }

        private static bool EhProtegido(Component coisa)
        {
            if (coisa == null)
                return true;

            if (coisa.GetComponentInParent<TombStone>() != null)
                return true;

            if (coisa.GetComponentInParent<ItemStand>() != null)
                return true;

            if (coisa.GetComponentInParent<ArmorStand>() != null)
                return true;

            Transform t = coisa.transform;

            // The walk goes from the item up to the root, so a name containing tomb in any letter
            // case on the item or any ancestor protects it.
            while (t != null)
            {
                string nome = t.name;

                if (nome != null && nome.ToLower().IndexOf("tomb") >= 0)
                    return true;

                t = t.parent;
            }

            return false;
        }

        private static bool Apagar(GameObject go)
        {
            if (go == null)
                return false;

            ZNetView net = go.GetComponent<ZNetView>();

            if (net != null && net.IsValid())
            {
                // Ownership is claimed before Destroy, so this client owns the object when it
                // removes it.
                if (!net.IsOwner())
                    net.ClaimOwnership();

                net.Destroy();
                return true;
            }

            // Objects without a valid ZNetView are destroyed only in the local scene.
            Object.Destroy(go);
            return true;
        }
    }
}
