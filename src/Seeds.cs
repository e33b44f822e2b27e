/*
 * Seed menu buttons. Each one spends one seed of its kind from ShopUI's stock, updates that seed's
 * label and records the crop index in cur_sel. It then calls Actions.Sowing, closes the menu and
 * sets timeScale back to 1.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Seeds : MonoBehaviour
{
    public ShopUI shop;

    public GameObject seedmenu;

    public TMP_Text car_txt;
    public TMP_Text beet_txt;
    public TMP_Text ging_txt;
    public TMP_Text rad_txt;

    public TMP_Text rand_txt;

    /// <summary>
    /// Crop index 0–3 for the last seed sown. Actions.Sowing reads it through its selection field.
    /// </summary>
    public int cur_sel;

    public void Sow_car()
    {
        // With no stock, nothing happens, so the menu stays open and time stays paused.
        if (this.shop.car_count > 0){

            this.shop.car_count--;
            this.car_txt.text = shop.car_count.ToString();
            // cur_sel must be set before Sowing is called, because Sowing reads it immediately.
            cur_sel = 0;
            this.shop.ac.Sowing();
            this.seedmenu.SetActive(false);
            Time.timeScale = 1;
            return;

        }
    }

    public void Sow_beet()
    {
        if (this.shop.beet_count > 0){

            this.shop.beet_count--;
            this.beet_txt.text = shop.beet_count.ToString();
            cur_sel = 1;
            this.shop.ac.Sowing();
            this.seedmenu.SetActive(false);
            Time.timeScale = 1;
            return;
        }
    }

    public void Sow_ging()
    {
        if (this.shop.ging_count > 0){

            this.shop.ging_count--;
            this.ging_txt.text = shop.ging_count.ToString();
            cur_sel = 2;
            this.shop.ac.Sowing();
            this.seedmenu.SetActive(false);
            Time.timeScale = 1;
            return;
        }
    }

    public void Sow_rad()
    {
        if (this.shop.rad_count > 0){

            this.shop.rad_count--;
            this.rad_txt.text = shop.rad_count.ToString();
            cur_sel = 3;
            this.shop.ac.Sowing();
            this.seedmenu.SetActive(false);
            Time.timeScale = 1;
            return;
        }
    }

    public void Sow_rand()
    {
        if (this.shop.rand_count > 0){

            this.shop.rand_count--;
            this.rand_txt.text = shop.rand_count.ToString();
            // The int overload excludes 4, so a random seed grows crop 0, 1, 2 or 3 with equal
            // chance.
            cur_sel = Random.Range(0, 4);
            this.shop.ac.Sowing();
            this.seedmenu.SetActive(false);
            Time.timeScale = 1;
            return;
        }
    }

    /// <summary>
    /// Closes the menu without sowing and resumes time.
    /// </summary>
    public void Exit()
    {
        this.seedmenu.SetActive(false);
        Time.timeScale = 1;
    }

}
