using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Randomseed : MonoBehaviour
{

    public int rand;

    public int randomseed() {
        // The int overload excludes the upper bound, so this returns 0, 1 or 2.
        this.rand = Random.Range(0, 3);
        return rand;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
