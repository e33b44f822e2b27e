/*
 * Moves the player on the ground plane from WASD input. It turns the player's facing toward the
 * movement direction, plays the walking sound while a key is held, and drives the Animator's
 * IsWalking flag.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float Movespd;

    public float Rotspeed;

    private Animator animator;

    public AudioSource walk;

    private bool iswalking;

    private int rand;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 moveDir = Vector3.zero;

        // W and S move along x, A and D along z. Opposite keys cancel to zero, which stops the
        // walk sound below.
        if (Input.GetKey(KeyCode.W)){

            moveDir.x++;
            if (!walk.isPlaying) walk.Play();
        }
        if (Input.GetKey(KeyCode.S)){

            moveDir.x += -1;
            if (!walk.isPlaying) walk.Play();

        }
        if (Input.GetKey(KeyCode.A)){

            moveDir.z++;
            if (!walk.isPlaying) walk.Play();

        }
        if (Input.GetKey(KeyCode.D)){

            moveDir.z += -1;
            if (!walk.isPlaying) walk.Play();

        }
        if (moveDir == Vector3.zero){
            walk.Stop();
        }

        // Normalizing keeps diagonal movement at the same speed as straight movement. For W+A,
        // (1,0,1) becomes about (0.71,0,0.71).
        moveDir = moveDir.normalized;
        // Turns gradually toward the movement direction at a rate set by Rotspeed.
        transform.forward = Vector3.Slerp(this.transform.forward, moveDir, Time.deltaTime * this.Rotspeed);
        transform.position += moveDir * Movespd * Time.deltaTime;
		
        this.iswalking = (moveDir != Vector3.zero);
        animator.SetBool("IsWalking", this.iswalking);

    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so this returns 0, 1 or 2.
    /// </summary>
    public int randomseed() {

        this.rand = Random.Range(0, 3);
        return rand;
    }
}
