/*
 * Keeps a 3×3 patch of terrain tiles centred under the object tagged Car, so the ground seems
 * endless. Start clones the attached terrain into eight more tiles and places them around it. Each
 * frame, Update finds which tile the car is over. When that tile is not the centre, Update shifts
 * the grid indices so it becomes the centre, then lays every tile out again and relinks
 * neighbours.
 */
using UnityEngine;
	
	public class InfiniteTerrain : MonoBehaviour {
		public GameObject PlayerObject;
		/// <summary>
		/// The first index is the x column (0 is west of centre, 2 is east). The second is the z
		/// row (0 is at +z, 2 is at -z). [1,1] is the tile every other position is computed from.
		/// </summary>
		Terrain[,] _terrainGrid = new Terrain[3, 3];
		
		// Use this for initialization
		void Start () {
         
         	PlayerObject = GameObject.FindWithTag("Car");
			Terrain currentTerrain = gameObject.GetComponent<Terrain>();
			// Each clone is created from the same terrainData object, so the size read from [1,1]
			// applies to every tile.
			_terrainGrid[0, 0] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[0, 1] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[0, 2] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[1, 0] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			// The scene's own terrain starts in the centre slot, so the grid is built around where
			// it already sits.
			_terrainGrid[1, 1] = currentTerrain;
			_terrainGrid[1, 2] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[2, 0] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[2, 1] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();
			_terrainGrid[2, 2] = Terrain.CreateTerrainGameObject(currentTerrain.terrainData).GetComponent<Terrain>();

			UpdateTerrainPositionsAndNeighbors();
		}

		/// <summary>
		/// [1,1] is never moved; the other eight are offset by one tile size in x and z from it and
		/// share its y. SetNeighbors takes left, top, right, bottom, so row 0 counts as top because
		/// it lies at +z. Tiles on the grid's edge get null on their outer sides.
		/// </summary>
		void UpdateTerrainPositionsAndNeighbors() {
			_terrainGrid[0, 0].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);
			_terrainGrid[0, 1].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z);
			_terrainGrid[0, 2].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);
			_terrainGrid[1, 0].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);
			_terrainGrid[1, 2].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);
			_terrainGrid[2, 0].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);
			_terrainGrid[2, 1].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z);
			_terrainGrid[2, 2].transform.position = new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x, _terrainGrid[1, 1].transform.position.y, _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);
			
			_terrainGrid[0, 0].SetNeighbors(null, null, _terrainGrid[1, 0], _terrainGrid[0, 1]);
			_terrainGrid[0, 1].SetNeighbors(null, _terrainGrid[0, 0], _terrainGrid[1, 1], _terrainGrid[0, 2]);
			_terrainGrid[0, 2].SetNeighbors(null, _terrainGrid[0, 1], _terrainGrid[1, 2], null);
			_terrainGrid[1, 0].SetNeighbors(_terrainGrid[0, 0], null, _terrainGrid[2, 0], _terrainGrid[1, 1]);
			_terrainGrid[1, 1].SetNeighbors(_terrainGrid[0, 1], _terrainGrid[1, 0], _terrainGrid[2, 1], _terrainGrid[1, 2]);
			_terrainGrid[1, 2].SetNeighbors(_terrainGrid[0, 2], _terrainGrid[1, 1], _terrainGrid[2, 2], null);
			_terrainGrid[2, 0].SetNeighbors(_terrainGrid[1, 0], null, null, _terrainGrid[2, 1]);
			_terrainGrid[2, 1].SetNeighbors(_terrainGrid[1, 1], _terrainGrid[2, 0], null, _terrainGrid[2, 2]);
			_terrainGrid[2, 2].SetNeighbors(_terrainGrid[1, 2], _terrainGrid[2, 1], null, null);
		}
		
		// Update is called once per frame
		void Update () {
			Vector3 position = PlayerObject.transform.position;
			Terrain terrain = null;
			int xMove = 0;
			int zMove = 0;
			for (int i = 0; i < 3; ++i)
			{
				for (int j = 0; j < 3; ++j)
				{
					// The bounds are inclusive, so a point on a shared edge matches the first tile
					// in loop order: lower i first, then lower j.
					if (position.x >= _terrainGrid[i, j].transform.position.x)
						if (position.x <= _terrainGrid[i, j].transform.position.x + _terrainGrid[i, j].terrainData.size.x)
							if (position.z >= _terrainGrid[i, j].transform.position.z)
								if (position.z <= _terrainGrid[i, j].transform.position.z + _terrainGrid[i, j].terrainData.size.z) {
									terrain = _terrainGrid[i, j];
									// The move is how far the grid must shift to bring the found
									// tile to [1,1]. For example, a car over [2,1] gives xMove =
									// -1 and zMove = 0.
									xMove = 1 - i;
									zMove = 1 - j;
									break;
								}
				}
				
				// The inner break only leaves the j loop; this check ends the i loop as well.
				if (terrain != null)
					break;
			}
			
			// If the car is over no tile, terrain stays null and both moves stay 0. The grid is
			// then copied in the same order and laid out again.
			if (terrain != _terrainGrid[1, 1])
			{
				Terrain[,] newGrid = new Terrain[3,3];
				for (int i = 0; i < 3; ++i)
				{
					for (int j = 0; j < 3; ++j)
					{
						// Moves are -1, 0 or 1, so k and h fall in -1..3 and one wrap is enough.
						// With xMove = -1, column 2 lands at 1 (the new centre) and column 1 at 0.
						// Column 0 wraps to 2, so the tiles left behind are the ones placed ahead.
						int k = i + xMove;
						if (k < 0)
							k = 2;
						else if  (k > 2)
							k = 0;
						
						int h = j + zMove;
						if (h < 0)
							h = 2;
						else if (h > 2)
							h = 0;
						
						newGrid[k, h] = _terrainGrid[i, j];
					}	
				}
				
				_terrainGrid = newGrid;
				
				UpdateTerrainPositionsAndNeighbors();
			}
		}
	}
