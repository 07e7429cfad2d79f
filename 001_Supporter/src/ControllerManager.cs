using UnityEngine;

/// <summary>
/// Lives in LobbyController.cs but is named ControllerManager; it has no behaviour.
/// </summary>
public class ControllerManager : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {}
    
    // Update is called once per frame
    void Update () 
    {}
}
