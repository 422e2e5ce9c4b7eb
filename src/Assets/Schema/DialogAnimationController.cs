using UnityEngine;

public class DialogAnimationController : MonoBehaviour
{
	public UITweener TargetTween;
	public GameObject MessageTargetObjectAfterOpen;
	public GameObject MessageTargetObjectAfterClose;
	public string MessageTargetMethodNameAfterOpen;
	public string MessageTargetMethodNameAfterClose;

	public Collider[] enableControlTargetOnAnimation = null;

	/// <summary>
	/// Clears the enable control target.
	/// </summary>
	public void ClearEnableControlTarget()
	{
		enableControlTargetOnAnimation = null;
	}

	/// <summary>
	/// Adds the enable control target.
	/// </summary>
	/// <param name='targetCollider'>
	/// Target collider.
	/// </param>
	public void AddEnableControlTarget(Collider targetCollider)
	{
		if(targetCollider == null){
			return;
		}
		int addIndex = (enableControlTargetOnAnimation == null)? 0 : enableControlTargetOnAnimation.Length;
		var newArray = new Collider[addIndex + 1];
		if(addIndex > 0){
			//Copy
			System.Array.Copy(enableControlTargetOnAnimation, newArray, addIndex);
		}
		newArray[addIndex] = targetCollider;
		enableControlTargetOnAnimation = newArray;
	}

	/// <summary>
	/// Starts the open animation.
	/// </summary>
	/// <returns>
	/// The open animation.
	/// </returns>
	public bool StartOpenAnimation()
	{
		if(TargetTween == null){
			Debug.LogWarning("targettween is null");
			return false;
		}
		TargetTween.eventReceiver = gameObject;
		TargetTween.callWhenFinished = "OnOpenedInDialogAnimationController";
		TargetTween.Play(true);
		TargetTween.Reset();
		
		//disable button
		EnabledButton(false);
		
		return true;
	}
	
	/// <summary>
	/// Starts the close animation.
	/// </summary>
	/// <returns>
	/// The close animation.
	/// </returns>
	public bool StartCloseAnimation()
	{
		if(TargetTween == null){
			Debug.LogWarning("targettween is null");
			return false;
		}
		TargetTween.eventReceiver = gameObject;
		TargetTween.callWhenFinished = "OnClosedInDialogAnimationController";
		TargetTween.Play(false);
		TargetTween.Reset();
		//disable button
		EnabledButton(false);
		
		return true;
	}
	
	/// <summary>
	/// Called when the open animation has finished.
	/// </summary>
	protected void OnOpenedInDialogAnimationController()
	{
		//enable button
		EnabledButton(true);
		if(MessageTargetObjectAfterOpen != null && !string.IsNullOrEmpty(MessageTargetMethodNameAfterOpen) ){
			MessageTargetObjectAfterOpen.SendMessage(MessageTargetMethodNameAfterOpen);
		}
	}
	
	/// <summary>
	/// Called when the close animation has finished.
	/// </summary>
	protected void OnClosedInDialogAnimationController()
	{
		//enable button
		EnabledButton(true);
		if(MessageTargetObjectAfterClose != null && !string.IsNullOrEmpty(MessageTargetMethodNameAfterClose)){
			MessageTargetObjectAfterClose.SendMessage(MessageTargetMethodNameAfterClose);
		}
	}

	/// <summary>
	/// Enables the button.
	/// </summary>
	/// <param name='isEnabled'>
	/// Is enabled.
	/// </param>
	protected void EnabledButton( bool isEnabled )
	{
		if(enableControlTargetOnAnimation == null){
			return;
		}

		for(int i = 0; i < enableControlTargetOnAnimation.Length; i++){
			if(enableControlTargetOnAnimation[i] != null){
				enableControlTargetOnAnimation[i].enabled = isEnabled;
			}
		}
	}
}
