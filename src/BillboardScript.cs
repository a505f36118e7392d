/*
 * Turns its object to face the main camera every frame, keeping only the rotation axes enabled by
 * isX, isY and isZ.
 */
using UnityEngine;

public class BillboardScript : MonoBehaviour {

    // Controls Billboard script on what axi it should rotate
    public bool isX, isY, isZ;
    private GameObject cameraObject;

	void Start ()
    {
        cameraObject = GameObject.FindWithTag("MainCamera");
    }
	
	void Update ()
    {
        transform.LookAt(cameraObject.transform.position, cameraObject.transform.up);

        float xEuler = transform.rotation.eulerAngles.x;
        float yEuler = transform.rotation.eulerAngles.y;
        float zEuler = transform.rotation.eulerAngles.z;

        // A disabled axis is set to zero, not left as it was, so with only isY set the object
        // turns about its vertical axis and stays upright.
        if (!isX)
        {
            xEuler = 0;
        }
        if (!isY)
        {
            yEuler = 0;
        }
        if (!isZ)
        {
            zEuler = 0;
        }

        transform.rotation = Quaternion.Euler(xEuler, yEuler, zEuler);
    }

}
