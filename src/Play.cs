/*
 * Menu play button: disables itself and hides the play panel, title and sound buttons. It swaps
 * the backdrop to tex[1], which needs at least two textures. It then shows the level sprites, next
 * button and label, and starts lvl1's third tween.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
	public dfTextureSprite main;
	public dfTextureSprite lvl1;
	public dfTextureSprite lvl2;
	public dfTextureSprite lvl3;
	public dfTextureSprite title;
	public dfButton next;
	public dfButton on;
	public dfButton off;
	public dfPanel playbutttons;
	public dfLabel lbl;
	public Texture2D[] tex;
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		
		control.IsEnabled = false;
		playbutttons.IsVisible = false;
        main.Texture = tex[1];
        lvl1.IsVisible = true;
        lvl1.GetComponent<dfTweenGroup>().Tweens[2].Play();
        lvl2.IsVisible = true;
        lvl3.IsVisible = true;
        next.IsVisible = true;
        lbl.IsVisible = true;
        on.IsVisible = false;
		title.IsVisible = false;
		off.IsVisible = false;
	}
}
