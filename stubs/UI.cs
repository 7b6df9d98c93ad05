// Stand-in for the Unity engine's UI and Tilemaps parts and for TextMesh Pro, written for this
// project.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI {
    public class Button : Component {
        public bool interactable = true;
        public List<Action> onClick = new List<Action>();

        public void Click() {
            if (interactable) onClick.ToList().ForEach(a => a());
        }
    }

    public class Image : Component {
        public Sprite sprite;
    }
}

namespace UnityEngine.Tilemaps {
    public class ITilemap {}

    public struct TileData {
        public Sprite sprite;
    }

    public class Tile : ScriptableObject {
        public Sprite sprite;

        /// <summary>
        /// Only the sprite is filled in; Unity's Tile also sets the colour, transform, flags and
        /// collider type.
        /// </summary>
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) => tileData.sprite = sprite;
    }
}

namespace TMPro {
    public enum TextAlignmentOptions { Center }

    public class TMP_Text : Component {
        public string text;
        public float fontSize;
        public TextAlignmentOptions alignment;
        public Color32 color;

        public void SetText(string text) => this.text = text;
    }

    public class TextMeshProUGUI : TMP_Text {}
    public class TextMeshPro : TMP_Text {}
}
