/*
 * Shop menu that sells five kinds of seed. Each Buy_ method checks the player's balance in
 * Actions, subtracts the price, updates the money label, adds one to the matching count and plays
 * the cash sound. Seeds reads and decrements the same counts when sowing and reaches
 * Actions.Sowing through the ac field set here.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ShopUI : MonoBehaviour
{
    [SerializeField]
    private GameObject shopmenu;

    public Actions ac;

    public GameObject playerr;

    public TMP_Text car_txt;
    public TMP_Text beet_txt;
    public TMP_Text ging_txt;
    public TMP_Text rad_txt;

    public TMP_Text rand_txt;

    /// <summary>
    /// Seed stock for each kind, set in the Inspector. Buy_ methods add to it and Seeds subtracts
    /// from it.
    /// </summary>
    public int car_count;
    public int beet_count;
    public int ging_count;
    public int rad_count;

    public int rand_count;


    public AudioSource cash;

    /// <summary>
    /// Finds the player's Actions and shows the starting seed counts.
    /// </summary>
    void Awake()
    {
        // Seeds calls shop.ac.Sowing, so playerr must carry an Actions component.
        ac = playerr.GetComponent<Actions>();

        this.car_txt.text = car_count.ToString();
        this.beet_txt.text = beet_count.ToString();
        this.ging_txt.text = ging_count.ToString();
        this.rad_txt.text = rad_count.ToString();
        this.rand_txt.text = rand_count.ToString();

    }

    /// <summary>
    /// Closes the shop and resumes time, which OnTriggerStay in Actions paused.
    /// </summary>
    public void Exit()
    {
        this.shopmenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void Buy_Car()
    {
        // An exact balance is enough: with 50 money, two carrot seeds at 25 each leave 0, and a
        // third is refused with no change.
        if(ac.money - 25 >= 0){

            ac.money -= 25;
            this.ac.mon_text.text = ac.money.ToString();

            this.car_count += 1;
            this.car_txt.text = this.car_count.ToString();
            cash.Play();
        }
    }

    public void Buy_Beet()
    {

        if(ac.money - 20 >= 0){

            ac.money -= 20;
            this.ac.mon_text.text = ac.money.ToString();
            this.beet_count += 1;
            this.beet_txt.text = this.beet_count.ToString();
            cash.Play();
        }
    }

    public void Buy_Ging()
    {
        if(ac.money - 15 >= 0){

            ac.money -= 15;
            this.ac.mon_text.text = ac.money.ToString();
            this.ging_count += 1;
            this.ging_txt.text = this.ging_count.ToString();
            cash.Play();
        }
    }

    public void Buy_Rad()
    {
        if(ac.money - 10 >= 0){

            ac.money -= 10;
            this.ac.mon_text.text = ac.money.ToString();
            this.rad_count += 1;
            this.rad_txt.text = this.rad_count.ToString();
            cash.Play();
        }
    }

    public void Buy_Rand()
    {
        // The random seed is the cheapest at 5, compared with 10 to 25 for the others.
        if(ac.money - 5 >= 0){

            ac.money -= 5;
            this.ac.mon_text.text = ac.money.ToString();
            this.rand_count += 1;
            this.rand_txt.text = this.rand_count.ToString();
            cash.Play();
        }
    }
}
