/*
 * Start button: reveals and tweens two sprites and hides itself. After three seconds it shows the
 * loading sprite and loads build index 1, 2 or 3 to match nextSlider.count; any other count loads
 * nothing.
 */
using System.Collections;
using UnityEngine;

public class playStart : MonoBehaviour
{
	public dfTextureSprite one;
	public dfTextureSprite two;
	public dfTextureSprite loading;
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		one.IsVisible = true;
		two.IsVisible = true;
		one.GetComponent<dfTweenVector3>().Play();
		two.GetComponent<dfTweenVector3>().Play();
		control.IsVisible = false;
		StartCoroutine(wait());
	}
    IEnumerator wait()
    {
        // WaitForSeconds runs on scaled time, so it would never finish while Time.timeScale is 0.
        yield return new WaitForSeconds(3);
        loading.IsVisible = true;
        if (nextSlider.count == 1)
        {
            Application.LoadLevel(1);
        }
        if (nextSlider.count == 2)
        {
            Application.LoadLevel(2);
        }
        if (nextSlider.count == 3)
        {
            Application.LoadLevel(3);
        }
    }
}
