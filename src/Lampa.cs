/*
 * A click calls Toggle on the linked LightToggle unless arrangement mode is on.
 */
using UnityEngine;

public class Lampa : MonoBehaviour {

    public LightToggle light;


   
    public void OnMouseDown()
    {
        if (!Managers.Arrangement.isActiveArrangment)
        {
            light.Toggle();

        }
 }
}
