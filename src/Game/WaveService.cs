/*
 * Holds spawn groups, each a list of spawn paths made of position and rotation points, and tracks
 * the hostile and friendly entities and extra GameObjects registered with it. On activation, Init
 * snaps each path point onto the NavMesh once. GetSpawnData then returns a group's paths by name
 * through a lazily built lookup. Reset destroys everything tracked, and Blocked stays true while
 * any registered blocker remains.
 */
using UnityEngine;
using System.Collections.Generic;
using Fenralor.Utils.Shared;
using Fenralor.Utils.Behaviours;
using Fenralor.Utils.Entities;
using Fenralor.Utils.AI;
using Fenralor.Utils.Serialization;

namespace Game
{
    public class WaveService : LocalService
    {
		[DataTag("hidden")][SerializeField] public WaveData waveData = new WaveData();
		private Dictionary<string, List<SpawnData>> _lookup;
        /// <summary>
        /// Built on first access from waveData.groups, so groups added or renamed afterwards are
        /// not seen.
        /// </summary>
        private Dictionary<string, List<SpawnData>> lookup
        {
            get {
                if(_lookup == null) {
                    _lookup = new Dictionary<string, List<SpawnData>>();
                    foreach (var i in waveData.groups)
                    {
                        // When names repeat, the first group is kept and each later one is only
                        // logged.
                        if (_lookup.ContainsKey(i.Name))
                            Debug.LogError("Duplicate group name: " + i.Name);
                        else
                            _lookup.Add(i.Name, i.SpawnPaths);
                    }
                }
                return _lookup;
            }
        }

		/// <summary>
		/// Makes Init run once per instance, even if OnActivate is called again.
		/// </summary>
		private bool initialized = false;
		private HashSet<object> blockingObjects = new HashSet<object>();
        public int CurrentEntityCount { get { return hostiles.Count; } }
		private HashSet<Entity> hostiles = new HashSet<Entity>();
		private HashSet<Entity> friendlies = new HashSet<Entity>();
		private List<GameObject> gameObjects = new List<GameObject>();
		public override void OnActivate()
		{
			Init();
		}
		private void Init()
		{
			if (initialized == false)
			{
				initialized = true;
				foreach (var v in waveData.groups)
				{
					for (int i = 0; i < v.SpawnPaths.Count; i++)
					{
						for (int j = 0; j < v.SpawnPaths[i].Path.Count; j++)
						{
							var spawnData = v.SpawnPaths[i].Path[j];
							NavMeshHit nmhit;
							// Casts with area mask -1 (all areas) between points 5 units above and
							// 100 below the stored position. PathData is a class, so a hit updates
							// the point inside waveData itself.
							if (NavMesh.Raycast(spawnData.Position + Vector3.up * 5f, spawnData.Position - Vector3.up * 100f, out nmhit, -1))
							{
								spawnData.Position = nmhit.position;
							}
							else
							{
								Debug.LogError("Spawnpoint not on mesh! " + v.Name + " " + i + " " + j);
							}
						}
					}
				}
			}
		}
        public List<SpawnData> GetSpawnData(string name)
        {
            if (!lookup.ContainsKey(name))
            {
                Debug.LogError("No such group name: " + name);
                // Returns a new empty list so callers can still iterate; anything added to it is
                // not stored.
                return new List<SpawnData>();
            }
            // Returns the list held in waveData itself, so changes made by callers alter the
            // stored group.
            return lookup[name];
        }

		public void SetBlocker(object blocker)
		{
			blockingObjects.Add(blocker);
		}
		public void RemoveBlocker(object blocker)
		{
			blockingObjects.Remove(blocker);
		}
		/// <summary>
		/// blockingObjects is a set, so adding the same blocker twice still needs only one
		/// RemoveBlocker.
		/// </summary>
		public bool Blocked { get { return blockingObjects.Count > 0; } }

        public void Reset()
		{
			foreach (var i in hostiles)
			{
				i.Destroy();
			}
			hostiles.Clear();

			foreach (var i in friendlies)
			{
				i.Destroy();
			}
			friendlies.Clear();

			ResetGameObjects();
		}
		public void ResetGameObjects()
		{
			for (int i = 0; i < gameObjects.Count; i++)
			{
				// Unity's bool check skips objects that were already destroyed elsewhere.
				if (gameObjects[i])
				{
					Destroy(gameObjects[i]);
				}
			}
			gameObjects.Clear();
		}
		public void AddGameObject(GameObject go)
		{
			gameObjects.Add(go);
		}
		public void AddFriendly(Entity entity)
		{
			friendlies.Add(entity);
		}
		public void AddHostile(Entity entity)
		{
			hostiles.Add(entity);
			// Removing the entity on death keeps CurrentEntityCount at the number of hostiles
			// still alive.
			entity.Services.Get<HealthService>().DeathEvent += (culprit, damagePoints) =>
			{
				hostiles.Remove(entity);
			};
		}

		[System.Serializable]
		public class PathData
		{
			[SerializeField] public Vector3 Position;
			[SerializeField] public Quaternion Rotation;
		}
		[System.Serializable]
		public class SpawnData
		{
			[SerializeField] public List<PathData> Path = new List<PathData>() { new PathData() };
			/// <summary>
			/// Reads and writes the first path point and fails if Path is empty.
			/// </summary>
			public Vector3 StartPosition { get { return Path[0].Position; } set { Path[0].Position = value; } }
			public Quaternion StartRotation { get { return Path[0].Rotation; } set { Path[0].Rotation = value; } }
		}
		[System.Serializable]
		public class SpawnGroup
		{
			public SpawnGroup(string name)
			{
				Name = name;
			}
			[SerializeField] public string Name;
			[SerializeField]
			public List<SpawnData> SpawnPaths = new List<SpawnData>()
			{
				new SpawnData()
			};
			public void AddPath(Vector3 pos)
			{
				var newPath = new SpawnData();
				newPath.StartPosition = pos;
				newPath.StartRotation = Quaternion.identity;
				SpawnPaths.Add(newPath);
			}

		}
		[System.Serializable]
		public class WaveData
		{
			/// <summary>
			/// By default there is one group named "0" with one path holding one point at the
			/// origin.
			/// </summary>
			[SerializeField]
			public List<SpawnGroup> groups = new List<SpawnGroup>()
			{
				new SpawnGroup("0")
			};
		}
    }
}
