/*
 * Shows the average frames per second on the Text component of the same GameObject, refreshed
 * every updateInterval seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
        private float accum = 0;
        private int frames = 0;
        private float timeleft;
        public float updateInterval = 0.5F;
        private Text fpstxt;
        void Start()
        {
            fpstxt = this.gameObject.GetComponent<Text>();
           timeleft = updateInterval;
        }

        void Update()
        {
            // Each frame adds an instantaneous rate, timeScale divided by deltaTime. For example,
            // 30 frames of 1/60 s at timeScale 1 sum to 1800, so the average is 60 FPS after 0.5
            // s.
            timeleft -= Time.deltaTime;
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
            if (timeleft <= 0f)
            {
                float fps = accum / frames;
                string format = System.String.Format("{0:F2} FPS", fps);
                fpstxt.text = "FPS-:" + format;
                timeleft = updateInterval;
                accum = 0f;
                frames = 0;
            }
        }
}
