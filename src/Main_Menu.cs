using System;
using UnityEngine;

[System.Serializable]
public class Main_Menu : MonoBehaviour
{
    public virtual void OnMouseEnter()
    {
        // Uses the renderer's material instance, so the yellow hover tint applies only to this
        // item and not to other objects sharing the material.
        GetComponent<Renderer>().material.color = Color.yellow;
    }

    public virtual void OnMouseExit()
    {
        GetComponent<Renderer>().material.color = Color.white;
    }

    public virtual void OnMouseUp()
    {
        // Only a true quit flag quits; otherwise the named action is sent by name to the item's
        // scripts.
        if (quit)
        {
            Application.Quit();
        }

        else   gameObject.SendMessage("startClip");
    }

    public virtual void Update()
    {
        // GetKey fires every frame while held, so Escape quits from any state.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public virtual void Main()
    {
    }

    public bool quit;
    public AnimationClip dimapidor;
}
