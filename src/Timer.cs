/*
 * Counts down 140 seconds of scaled game time, so pausing stops it. It shows the remaining time as
 * minutes:seconds and loads the "GameOver" scene once the time runs out.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public bool TimerOn;

    private float timeLeft = 140f;

    private float cur_time;
    public TMP_Text Timer_txt;

    // Start is called before the first frame update
    void Start()
    {
        TimerOn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerOn){
            if(timeLeft > 0){

                timeLeft -= Time.deltaTime;

                cur_time = timeLeft;
                // Adding one second makes the display read 2:20 at the start and 0:1 in the final
                // second, instead of reaching 0:0 early.
                cur_time += 1;
                float min = Mathf.FloorToInt(cur_time/60);
                float sec = Mathf.FloorToInt(cur_time % 60);
                // Seconds are not zero-padded, so 65 seconds shows as "1:5".
                Timer_txt.text = min.ToString() + ":" + sec.ToString();

            }else{
                timeLeft = 0;
                // Clearing TimerOn makes later frames skip the countdown while the scene loads.
                this.TimerOn = false;
                SceneManager.LoadScene("GameOver");
            }
        }
    }
}
