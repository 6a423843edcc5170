/*
 * Turns the wall on and moves it to the given local position.
 */
using UnityEngine;

public class CWall : MonoBehaviour {

    public void create(Vector3 pos)
    {
        gameObject.SetActive(true);
        gameObject.transform.localPosition = pos;
    }

}//CWall
