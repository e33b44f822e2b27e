using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no state or behaviour.
/// </summary>
public class Gamemanager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
