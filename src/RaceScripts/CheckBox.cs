/*
 * A check mark toggle: it shows, hides or flips the spriteCheck object, and GetVisible reads its
 * activeSelf. SetEnableSwitch(false) blocks only SwitchVisible; SetVisible still works.
 */
using UnityEngine;

public class CheckBox	: MonoBehaviour	
{
	public UISprite spriteCheck;

	private bool enableSwitch = true;

	private void Start()
	{
		// Turns the component off; its public methods can still be called.
		enabled	= false;
	}

	public void SetEnableSwitch( bool flag )
	{
		enableSwitch = flag;
	}

	public void SetVisible( bool visible ){
		if(spriteCheck != null) {
			spriteCheck.gameObject.SetActive(visible);
		}
	}

	public bool GetVisible(){
		if(spriteCheck != null) {
			return spriteCheck.gameObject.activeSelf;
		}
		return false;
	}

	public void SwitchVisible() {
		if (spriteCheck != null && enableSwitch ) {
			if(spriteCheck.gameObject.activeSelf) {
				spriteCheck.gameObject.SetActive(false);
			}else {
				spriteCheck.gameObject.SetActive(true);
			}
		}
	}

}
