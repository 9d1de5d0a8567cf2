/*
 * Moves the child object named BlobShadow out of this object's hierarchy at start, then copies
 * this object's position onto it every frame; for an object tagged Player the copy is raised three
 * units.
 */
using UnityEngine;

public class BlobFollow : MonoBehaviour
{
    public bool isPlayer;
    public Transform myTransform;
    public GameObject blob;
    VoxelDamageManager vdm;
   
    public bool isActive = true;

    // Use this for initialization
    void Start() {
        myTransform = this.gameObject.transform;
        blob = myTransform.FindChild("BlobShadow").gameObject;

        if(myTransform.tag == "Player")
        {
            isPlayer = true;
           
        }
        vdm = gameObject.GetComponent<VoxelDamageManager>();
        // Unparenting means the shadow no longer inherits this object's rotation or scale; from
        // here on only its position is made to follow, in Update.
        blob.transform.parent = null;
        if (isPlayer)
        {
            Projector projector = blob.gameObject.GetComponent<Projector>();
            Material projectorMaterial = projector.material;
        }
    }

    // Update is called once per frame
    void Update() {

        

        if (!isPlayer && blob != null)
        {
           blob.transform.position = myTransform.position;          

        }
        if (isPlayer && blob != null)
        {
            // Player shadows sit three units above the player's position; other shadows sit
            // exactly on it.
            blob.transform.position = myTransform.position +new Vector3(0, 3, 0);
            
        }
           
        
    }
}
