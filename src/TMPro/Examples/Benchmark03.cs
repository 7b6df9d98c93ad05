/*
 * Spawns NumberOfNPC identical yellow "@" labels at the world origin when the scene starts, built
 * either with TextMesh Pro or with legacy TextMesh, so both text systems can be compared under the
 * same load.
 */
using UnityEngine;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// 0 selects TextMesh Pro; any other value selects legacy TextMesh.
        /// </summary>
        public int SpawnType = 0;

        public int NumberOfNPC = 12;
        /// <summary>
        /// Read only in the legacy branch, so it must be assigned whenever SpawnType is not 0.
        /// </summary>
        public Font TheFont;


        void Awake()
        {

        }



        void Start()
        {
            // Create numerous TMP and Legacy Text objects to compare performance of TMP against Legacy Text objects

            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0) // TextMesh Pro
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else // Legacy Text Mesh
                {

                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The renderer gets the font's own material so the legacy glyphs draw with
                    // that font's texture.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;

                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }
}
