using UnityEngine;

/// <summary>
/// Its seed names and costs are set in Start but not read here.
/// </summary>
public class Seeds1 : MonoBehaviour
{
    
    private string[] seeds = new string[4];

    private int[] cost = new int[4];

    // Start is called before the first frame update
    void Start()
    {
        seeds[0] = "Carrotseed";
        seeds[1] = "Onionseed";
        seeds[2] = "Potatoseed";
        seeds[3] = "Radishseed";

        cost[0] = 15;
        cost[1] = 25;
        cost[2] = 10;
        cost[3] = 12;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
