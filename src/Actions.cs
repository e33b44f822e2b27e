/*
 * Handles the player's farm actions. Trigger contact with a "shop" or "plant_spot" object while E
 * is held opens that menu and pauses time. Sowing, called from the seed menu, starts a timed crop.
 * Update then swaps crop models through three growth stages, plays the sowing animation for five
 * seconds and holds the cutting animation while C is down. The money balance and its label live
 * here, and ShopUI changes both directly.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Actions : MonoBehaviour
{
    /// <summary>
    /// Serialized balance. ShopUI subtracts prices from it and rewrites mon_text itself.
    /// </summary>
    public int money = 50;

    public float Activationd;

    public bool interacted;

    [SerializeField]
    private GameObject shopmenu;

    [SerializeField]
    private GameObject seedmenu;

    /// <summary>
    /// Indexed by crop index 0–3, like GrowingElapseTime. Update spawns from vegetablesb first,
    /// then vegetablesp, then vegetableso.
    /// </summary>
    public GameObject[] vegetablesp;

    public GameObject[] vegetablesb;

    public GameObject[] vegetableso;

    /// <summary>
    /// Total grow time in scaled seconds for each crop index. Sowing copies one entry into both
    /// growTime and growDuration.
    /// </summary>
    private float[] GrowingElapseTime = new float[] { 60, 120, 20, 50 };

    private Animator animations;

    public TMP_Text mon_text;

    private bool Is_sow;

    /// <summary>
    /// Seconds left of the sowing animation. Update counts it down and puts it back to 5 when it
    /// runs out.
    /// </summary>
    private float ActionElapse = 5f;

    private float growTime;

    private bool start_b = true;

    private bool start_p = true;

    private bool start_o = true;

    private bool start_elapse;

    /// <summary>
    /// Stays fixed while growTime counts down, so the stage thresholds in Update are fractions of
    /// the full grow time.
    /// </summary>
    private float growDuration;

    private int curr;

    private bool Is_cut;

    public Seeds selection;

    /// <summary>
    /// The model currently spawned for the crop. It is destroyed whenever the next stage's model
    /// replaces it.
    /// </summary>
    private GameObject plant;

    void OnTriggerStay(Collider collision)
    {

        //show interact on screen
        interacted = true;

        //open shop prompt when player interacts with gobj
        if (collision.tag == "shop" && Input.GetKey(KeyCode.E))
        {
            // With timeScale at 0, the growth and animation timers in Update also stop, because
            // they use scaled deltaTime. ShopUI.Exit sets timeScale back to 1.
            Time.timeScale = 0;
            shopmenu.SetActive(true);

        }

        if (collision.tag == "well" && Input.GetKey(KeyCode.E))
        {
            Debug.Log("interacted with well");
        }

        if (collision.tag == "plant_spot" && Input.GetKey(KeyCode.E))
        {
            seedmenu.SetActive(true);

            Time.timeScale = 0;
            
        }
    }

    /// <summary>
    /// Overwrites the balance with the given value rather than adding to it, and does not refresh
    /// mon_text.
    /// </summary>
    public void getMoney(int mon)
    {
        this.money = mon;
    }

    private void Interact()
    {
    }

    public void Buying()
    {
    }

    /// <summary>
    /// Called by the seed menu once a seed is spent, so it reads the crop just chosen.
    /// </summary>
    public void Sowing()
    {
        // Seeds sets cur_sel before calling this.
        curr = selection.cur_sel;
        // Each sowing grows its own three stages.
        start_b = start_p = start_o = true;

        // The four branches differ only in the index. A value outside 0–3 leaves the timers
        // untouched, although the stage flags above were still reset.
        if (curr == 0)
        {
            start_elapse = true;
            this.growTime = GrowingElapseTime[curr];
            growDuration = growTime;
            this.Is_sow = true;
        }

        if (curr == 1)
        {
            start_elapse = true;
            this.growTime = GrowingElapseTime[curr];
            growDuration = growTime;
            this.Is_sow = true;
        }

        if (curr == 2)
        {
            start_elapse = true;
            this.growTime = GrowingElapseTime[curr];
            growDuration = growTime;
            this.Is_sow = true;
        }

        if (curr == 3)
        {
            start_elapse = true;
            this.growTime = GrowingElapseTime[curr];
            growDuration = growTime;
            this.Is_sow = true;
        }
    }

    public void Reaping()
    {        
    }
    
    public void carrying()
    {
        
    }


    void Start()
    {

        // Shows the serialized starting balance, 50 unless the Inspector overrides it.
        mon_text.text = money.ToString();
        
        this.animations = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {



        // Stage flags are set by Sowing and cleared here, so each stage spawns once per sowing.
        if (start_elapse){
            this.growTime -= Time.deltaTime;

            // For carrot (index 0, 60 s), the first model appears once growTime drops below 30,
            // about 30 s after sowing. The second appears at 15 s left and the final one at 7.5 s
            // left.
            if(growTime < growDuration / 2 && growTime > growDuration/4 && start_b)
            {
                plant = Instantiate(vegetablesb[curr], gameObject.transform.position, transform.rotation);
                start_b = false;
            }

            if (growTime <= growDuration / 4 && growTime > growDuration/8 && start_p)
            {

                // Removes the previous stage's model so only one model stands at the spot.
                Destroy(plant);
                plant = Instantiate(vegetablesp[curr], gameObject.transform.position, transform.rotation);
                start_p = false;
            }

            // The final model is left in place, and clearing start_elapse stops the countdown
            // until the next Sowing.
            if (growTime <= growDuration / 8)
            {
                if (start_o)
                {
                    Destroy(plant);
                    plant = Instantiate(vegetableso[curr], gameObject.transform.position, transform.rotation);
                    start_o = false;
                }
                
                start_elapse = false;
            }

        }

         if (Is_sow)
        {
            ActionElapse -= Time.deltaTime;

            if (ActionElapse <= 0)
            {
                Is_sow = false;
                ActionElapse = 5f;
            }
            // Set after the expiry check, so the frame that ends the timer sends false to the
            // Animator.
            animations.SetBool("IsSowing", Is_sow);
        }

        // Cutting lasts only while C is held; releasing it clears the Animator flag on the next
        // frame.
        if (Input.GetKey(KeyCode.C))
        {
            Is_cut = true;
            animations.SetBool("IsCutting", Is_cut);
        }
        else
        {
            Is_cut = false;
            animations.SetBool("IsCutting", Is_cut);
        }
        

        Buying();
    }



}
