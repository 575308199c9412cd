/*
 * Registers Hello for the "test" event at Start and dispatches that event with obj on every frame;
 * Hello prints the argument's param.
 */
using UnityEngine;
using PELDENOR.GameFacde;

public class EventTest : MonoBehaviour 
{
    public GameObject obj;
    void Start()
    {
        Facde.M_Event.AddEventListener("test", Hello);
    }

    // Update is called once per frame
    void Update () 
    {
        Facde.M_Event.DispatchEvent("test", obj);
    }
    public void Hello(PELDENOR.EventArgs notific)
    {
        print(notific.param);
    }
}
