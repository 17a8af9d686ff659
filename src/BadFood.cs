using UnityEngine;

/// <summary>
/// Empty component whose Start and Update do nothing.
/// </summary>
public class BadFood : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
