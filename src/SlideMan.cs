/*
 * Steps through the slides array one at a time. reset stops and hides all slides and then shows
 * only slides[0] without playing it; nextSlide hides the current slide, shows and plays the next
 * one, and switches scenes at the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

public class SlideMan : MonoBehaviour {

    public GameObject[] slides;

    public Button nextB;

    private int cidx;
    // Use this for initialization
    void Start () {
        reset();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void reset() {
        Debug.Log("RESET SLIDES");
        foreach(GameObject slide in slides) {
            slide.GetComponent<Slide>().stop();
            slide.SetActive(false);
        }

        slides[0].SetActive(true);
        cidx = 0;
    }
    
    public void nextSlide() {

        slides[cidx].SetActive(false);

        cidx++;
        // Reaching the last index hides the Next button and loads "main". For example, with 4
        // slides, the first two calls play slides 1 and 2, and the third reaches index 3 and loads
        // the scene.
        if (cidx == slides.Length-1) {
            nextB.gameObject.SetActive(false);
            slides[cidx].SetActive(true);
            SceneManager.LoadScene("main");
        }
        else {
            slides[cidx].SetActive(true);
            slides[cidx].GetComponent<Slide>().play();
        }
     }
}
