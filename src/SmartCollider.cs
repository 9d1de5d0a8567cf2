/*
 * After a one-second wait, picks a chunk from chunkContainer's children, the second when isFront
 * and the first otherwise. Its mesh, with bounds recalculated, goes to this object's MeshCollider.
 * If no child matches, activeChunk keeps its prior value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmartCollider : MonoBehaviour {

	public GameObject chunkContainer;
	public GameObject activeChunk;
	private MeshCollider mCollider;
	public bool isFront;

	// Use this for initialization
	void Start () {
		mCollider = gameObject.GetComponent<MeshCollider>();
		StartCoroutine(SetUpMeshData());
	}

	IEnumerator SetUpMeshData(){
		yield return new WaitForSeconds(1.0f);
		int index = 1;
		foreach(Transform chunk in chunkContainer.transform){
			if(isFront && index == 2){
				activeChunk = chunk.gameObject;
			}
			if(index == 1 && !isFront){
				activeChunk = chunk.gameObject;
			}
			index++;
		}
		MeshFilter mf = activeChunk.GetComponent<MeshFilter>();
		// Clearing sharedMesh before reassigning makes the collider take the mesh anew even if the
		// same mesh was already set.
		mCollider.sharedMesh = null;
		mf.sharedMesh.RecalculateBounds();
		mCollider.sharedMesh = mf.sharedMesh;
	}
}
