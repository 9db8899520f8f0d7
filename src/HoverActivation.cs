/*
 * Lets one press slide across several UI colliders: while dragging, each new collider under the
 * touch on the 2D UI layer is sent OnPress(true) and remembered, and on release every remembered
 * object is sent OnPress(false) together. The list holds no duplicates, so each object gets one
 * release.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoverActivation : MonoBehaviour
{
    private GameObject currentHovered;


    public LayerMask mask;


    private Camera m_camera;
    private List<GameObject> activatedObjects = new List<GameObject>();
    private string mask_name="2D UI";

    private void Awake()
    {
        // Any mask set in the Inspector is replaced here with the layer named by mask_name.
        mask = 1 << LayerMask.NameToLayer(mask_name);
        m_camera = transform.root.GetComponentInChildren<Camera>();
    }

    private void OnDrag(Vector2 delta)
    {
        Ray ray = m_camera.ScreenPointToRay(UICamera.currentTouch.pos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 9000f, mask))
        {
            // Skips this object's own collider and the object already hovered, so holding still
            // over one button does not resend OnPress(true).
            if (hit.collider.gameObject != gameObject && hit.transform.gameObject != currentHovered)
            {
                currentHovered = hit.collider.gameObject;
                if (currentHovered != null)
                {
                    print("Pressed " + currentHovered.name);
                    currentHovered.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

                    if (!activatedObjects.Contains(currentHovered))
                    {
                        activatedObjects.Add(currentHovered);
                    }
                }
            }
        }
    }

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Uses the camera of the current UI event rather than the one found in Awake.
            Ray ray = UICamera.current.cachedCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 9000f, mask))
            {
                if (hit.collider.gameObject != gameObject)
                {

                    currentHovered = hit.collider.gameObject;

                    if (currentHovered != null)
                    {
                        print("Pressed " + currentHovered.name);
                        currentHovered.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

                        if (!activatedObjects.Contains(currentHovered))
                        {
                            activatedObjects.Add(currentHovered);
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < activatedObjects.Count; i++)
            {
                print("UnPressed " + activatedObjects[i].name);
                activatedObjects[i].SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            }
            // Clearing the list and the current object lets the next press start fresh.
            activatedObjects.Clear();
            currentHovered = null;
        }
    }

}
