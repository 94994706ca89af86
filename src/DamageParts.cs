/*
 * Collects mesh filters and hands them by SendMessage to components on the same object: first the
 * count, then each mesh, then SetDeformation. SetNoDamageParts resets the meshes instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageParts : MonoBehaviour
{
	public List<MeshFilter> deformMeshesList; 

	public void AddDamagePart(MeshFilter part)
	{
		deformMeshesList.Add(part);
	}

	public void SetDamageParts()
	{
	 	SendMessage ("SetDeformMeshesLength", deformMeshesList.Count);

		for (int i=0; i<deformMeshesList.Count; i++)
		{
			SendMessage("SetDeformMeshes", deformMeshesList[i]);
		}

		SendMessage("SetDeformation");
	}

	public void SetNoDamageParts()
	{
		SendMessage("ResetDeformMeshes");

		SendMessage("SetDeformation");
	}
}
