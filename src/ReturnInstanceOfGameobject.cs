/*
 * Records its object in a static field for Get, then deactivates it at Start.
 */
using UnityEngine;

public class ReturnInstanceOfGameobject : MonoBehaviour {

    static GameObject gameObjectInstance;
    public static GameObject Get() { return gameObjectInstance; }

    void Start() 
    {
        gameObjectInstance = this.gameObject;
        gameObject.SetActive(false);
    }
}
