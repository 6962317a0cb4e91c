// Part of the plain stand-in for the Unity engine: layers, over the fixed table of layer names the game uses.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "layer_ui", "layer_scene", "layer_enemy", "layer_tower_mesh", "layer_look", "layer_nature", "layer_road", "layer_light",
            "layer_add_ui"
        };
        int m_mask;
        public int value { get => m_mask; set => m_mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_mask = intVal };
        /// <summary>
        /// Names come from the fixed table above, not from project settings; a name missing from it
        /// gives -1, as Unity does.
        /// </summary>
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
