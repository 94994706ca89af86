// Stand-in for the car asset's damage component: keeps the meshes DamageParts sends and dents them toward their centre.
using System.Collections.Generic;
using UnityEngine;

public class CarDamage : MonoBehaviour
{
	public float deformation = 0.1f;
	readonly List<MeshFilter> meshes = new List<MeshFilter>();

	public IReadOnlyList<MeshFilter> DeformMeshes => meshes;

	public void SetDeformMeshesLength(int length)
	{
		meshes.Clear();
		meshes.Capacity = length;
	}

	public void SetDeformMeshes(MeshFilter filter) { meshes.Add(filter); }

	public void ResetDeformMeshes() { meshes.Clear(); }

	public void SetDeformation()
	{
		foreach (MeshFilter filter in meshes)
			if (filter != null)
				Deform(filter.mesh);
	}

	void Deform(Mesh mesh)
	{
		Vector3[] v = mesh == null ? null : mesh.vertices;
		if (v == null || v.Length == 0)
			return;
		Vector3 centre = new Vector3(0f, 0f, 0f);
		foreach (Vector3 p in v)
			centre = centre + p;
		centre = centre * (1f / v.Length);
		for (int i = 0; i < v.Length; i++)
			v[i] = v[i] + (centre - v[i]) * deformation;
		mesh.vertices = v;
	}
}
