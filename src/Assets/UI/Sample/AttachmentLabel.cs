using UnityEngine;

public class AttachmentLabel : MonoBehaviour
{
	public UILabel label;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public	void	SetTextStr(string Text)
	{
		label.text = Text;
	}
}
