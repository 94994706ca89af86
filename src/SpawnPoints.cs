/*
 * Takes this object's children as spawn points. At Start it places each child of animals on a
 * distinct random point, and it can return the point farthest from a given player.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoints : MonoBehaviour
{
	List<Transform> spawnPoints = new List<Transform>();
	public Transform animals;

	void Awake()
	{
		foreach(Transform t in transform)
		{
			spawnPoints.Add(t);
		}
	}

	void Start()
	{
		List<Transform> spawnPointsCopy = new List<Transform>(spawnPoints);
		List<Transform> animalsCopy = new List<Transform>();

		foreach(Transform t in animals)
		{
			animalsCopy.Add(t);
		}

		// Each pass removes one animal and one point, so no two animals share a point. There must
		// be at least as many points as animals, or indexing the emptied point list throws.
		while(animalsCopy.Count > 0)
		{
			int animalRandom = Random.Range(0, animalsCopy.Count);
			int spawnPointRandom = Random.Range(0, spawnPointsCopy.Count);
			
			animalsCopy[animalRandom].position = spawnPointsCopy[spawnPointRandom].position;
			
			animalsCopy.RemoveAt(animalRandom);
			spawnPointsCopy.RemoveAt(spawnPointRandom);
		}
	}

	public Vector3 GetFarSpawnPoint(Transform player)
	{
		// Because the search starts at 0, an empty list, or one where every point coincides with
		// the player, returns Vector3.zero.
		float max = 0;
		Vector3 maxPoint = Vector3.zero;

		foreach(Transform t in spawnPoints)
		{
			Vector3 diff = t.position - player.position;
			float curDistance = diff.magnitude;

			if(curDistance > max)
			{
				max = curDistance;
				maxPoint = t.position;
			}
		}

		return maxPoint;
	}
}
