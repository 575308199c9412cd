/*
 * Base UI panel: OnInit caches the attached CanvasGroup, OnEnter shows the object and OnClose
 * hides it, while the pause and resume hooks do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using PELDENOR.GameFacde;

public class BasePanel : MonoBehaviour 
{
    public CanvasGroup canvasGroup;
    public virtual void OnInit()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }
    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
    }
    public virtual void OnPause()
    {

    }
    public virtual void OnResume()
    {

    }
    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }
       
}
