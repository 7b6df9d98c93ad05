using System;
using UnityEngine;

namespace UnityEngine.Tilemaps {
    [Serializable]
    public struct WeightedSprite {
        public Sprite Sprite;
        public int Weight;
    }

    [Serializable]
    public class RandomTile : Tile {
        [SerializeField]
        public Sprite[] m_Sprites;

        public RandomTile() {}

        public override void GetTileData(Vector3Int location, ITilemap tileMap, ref TileData tileData) {
            base.GetTileData(location, tileMap, ref tileData);
            if (m_Sprites != null && m_Sprites.Length > 0)
            {
                // Hash the cell position into a seed so the same cell always gets the same sprite
                // on every refresh.
                long val = location.x;
                val = (val + (val << 15)) + 2882343476L;
                val = (val + 159903659L) ^ (val >> 11);
                val = val ^ location.y;
                val = (val + (val<<7)) + 1185682173L;
                val = (val + 3197579439L) ^ (val << 11);
                // This reseeds Unity's shared Random, so later Random calls elsewhere continue
                // from this seed.
                Random.InitState((int) val);

                // Random.value scaled by the array length picks the index.
                tileData.sprite = m_Sprites[(int) (m_Sprites.Length * Random.value)];
            }
        }
    }

    [Serializable]
    public class WeightedRandomTile : Tile {
        // The array of Sprites and their corresponding weights for Random Tile
        [SerializeField]
        public WeightedSprite[] Sprites;

        public WeightedRandomTile() {
        }

        // Chooses the correct Sprite for a tile from the Tilemap placed at the specified location.
        // 'Random' is used to scatter the Sprites.
        public override void GetTileData(Vector3Int location, ITilemap tileMap, ref TileData tileData) {
            base.GetTileData(location, tileMap, ref tileData);
            if (Sprites == null || Sprites.Length <= 0)
            {
                // A null or empty array leaves the plain Tile data from the base call.
                return;
            }
            
            // Same position hash as RandomTile, so both tile types seed alike for a cell.
            long val = location.x;
            val = (val + (val << 15)) + 2882343476L;
            val = (val + 159903659L) ^ (val >> 11);
            val = val ^ location.y;
            val = (val + (val << 7)) + 1185682173L;
            val = (val + 3197579439L) ^ (val << 11);
            Random.InitState((int) val);
            
            // Sum of all weights, e.g. weights 1 and 3 give 4.
            int randomWeight = 0;
            foreach (WeightedSprite spriteData in Sprites)
            {
                randomWeight += spriteData.Weight;
            }
            
            // Get a Random between 0 and the maximum possible weight
            int randomVal = UnityEngine.Random.Range(0, randomWeight);

            // Iterate 'Sprite Weights' and find respective Sprite to display for this random value
            foreach (WeightedSprite data in Sprites)
            {
                // With weights 1 and 3, value 0 picks the first sprite, 1 to 3 the second.
                randomVal -= data.Weight;
                if (randomVal < 0)
                {
                    tileData.sprite = data.Sprite;
                    break;
                }   
            }
        }
    }
}
