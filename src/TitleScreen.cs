using UnityEngine;

public class TitleScreen : MonoBehaviour{

    public Texture2D tt;
    private bool drawn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // drawn is set in OnGUI, so "main" loads on the Update after the title has been drawn
        // once.
        if (drawn) { Application.LoadLevel("main");  }
    }

    void OnGUI() {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tt);
        if (!drawn) { drawn = true; }
    }
}
