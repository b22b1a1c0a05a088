/*
 * Steps a three-page level carousel and keeps the current page in the static count, which
 * playStart reads to pick the level. "next" raises count up to 3 and plays the slide tweens.
 * "previos" plays the reverse tweens and steps back, hiding itself on reaching page 1.
 */
using System.Collections;
using UnityEngine;

public class nextSlider : MonoBehaviour
{
    public static int count = 1;
    public static int rcount = 3;
	public dfTextureSprite one;
	public dfTextureSprite two;
	public dfTextureSprite three;
	public dfTextureSprite main;
	public Texture2D[] tex;
	public dfButton prev;
	
	void Start()
	{
		// Time.timeScale is global and survives scene loads, so this undoes a pause that was still
		// active when the menu loaded.
		Time.timeScale = 1;
		// count is static and outlives the previous visit to the menu, so it restarts at page 1
		// here.
		count = 1;
	}
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
        if (control.name == "next" && count < 3)
        {
            count++;
			Debug.Log(""+count);
            if(count == 2)
            {
                prev.IsVisible = true;
                two.GetComponent<dfTweenGroup>().Tweens[0].Play();
                one.GetComponent<dfTweenGroup>().Tweens[0].Play();
            }
            if(count == 3)
            {
                prev.IsVisible = true;
                three.GetComponent<dfTweenGroup>().Tweens[0].Play();
                two.GetComponent<dfTweenGroup>().Tweens[1].Play();

            }
        }
        if (control.name == "previos")
        {

            if (rcount > 0)
            {
                rcount--;
            }
            if (count == 3)
            {
                three.GetComponent<dfTweenGroup>().Tweens[1].Play();
                two.GetComponent<dfTweenGroup>().Tweens[3].Play();
                // Going from page 3 to 2 sets count to 2 after 0.5 s, letting the tween finish first.
                // Meanwhile the count==2 branch below does not run on this click.
                StartCoroutine(wait());
                

            }
            // From page 2, this branch drops count to 1, and the check below then hides the back
            // button in the same click.
            if (count == 2)
            {
                two.GetComponent<dfTweenGroup>().Tweens[2].Play();
                one.GetComponent<dfTweenGroup>().Tweens[1].Play();
                count--;
            }
            if (count == 1)
            {
                control.IsVisible = false;
            }
        }
	}
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.5f);
        count = 2;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
