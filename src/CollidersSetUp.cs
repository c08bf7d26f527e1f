/*
 * Edit-mode tool that fits box colliders to rendered meshes. Ticking ejecutar makes the next
 * Update call SetColliders once and then clear the flag. SetColliders visits this object and its
 * descendants. Each one with a Renderer gets a BoxCollider, added if missing, centred on its pivot
 * and sized to the renderer's world bounds divided by 35 on each axis.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class CollidersSetUp : MonoBehaviour
{
    public bool ejecutar;
    public bool eliminar;

    void SetColliders()
    {
        // GetComponentsInChildren includes this object's own Transform and, by default, skips
        // inactive children.
        List<Transform> childList = GetComponentsInChildren<Transform>().ToList();
        Bounds chlBounds = new Bounds(Vector3.zero, Vector3.zero);

        foreach(Transform chl in childList)
        {            
            if(chl.GetComponent<Renderer>() != null){                
                chlBounds = chl.GetComponent<Renderer>().bounds;            // se obtiene el bounds del objecto.
                if(chl.GetComponent<BoxCollider>() == null){
                    chl.gameObject.AddComponent<BoxCollider>();             // se añade el box collider si no lo tiene
                }
                BoxCollider chlCollider = chl.GetComponent<BoxCollider>();
                // The centre is reset to the pivot, so an offset between the mesh bounds and the
                // pivot is not followed.
                chlCollider.center = Vector3.zero;
                // Renderer.bounds is a world-space box, so bounds of 70 × 35 × 7 give a size of 2
                // × 1 × 0.2.
                Vector3 size = new Vector3(chlBounds.size.x / 35, chlBounds.size.y / 35, chlBounds.size.z /35);     // Se modifica el size del box collider
                chlCollider.size = size;
            }
        }
    }


    void Update()
    {
        if(ejecutar == true){
            SetColliders();
            ejecutar = false;
        }

        if(eliminar){

        }
    }

}
