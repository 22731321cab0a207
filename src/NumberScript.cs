/*
 * A stepper widget. DeactiveMode shows a value and enables the up and down buttons according to
 * ActiveState. Clicks raise OnAddValue with +AddValue or -AddValue for a listener to apply; with
 * no listener, a click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberScript : MonoBehaviour
{

	public enum ActiveState
	{
		Active,
		DownDeactive,
		UpDeactive,
		BothDeactive
	}
	
	public RectTransform MyRect;
	public Button UpButton;
	public Button DownButton;
	public Text NumberText;

	public int AddValue;

	public event System.Action<int> OnAddValue;

	public void DeactiveMode(int v,ActiveState a)
	{
		switch (a)
		{
			case ActiveState.Active:
				UpButton.interactable = true;
				DownButton.interactable = true;
				break;
			case ActiveState.DownDeactive:
				UpButton.interactable = true;
				DownButton.interactable = false;
				break;
			case ActiveState.UpDeactive:
				UpButton.interactable = false;
				DownButton.interactable = true;
				break;
			case ActiveState.BothDeactive:
				UpButton.interactable = false;
				DownButton.interactable = false;
				break;
			default:
				break;
		}

		// The text is updated on every call, whatever state is given.
		NumberText.text = v.ToString();
	}

	public void OnUpButtonClick()
	{
		if (OnAddValue != null)
			OnAddValue(AddValue);
	}

	
	public void OnDownButtonClick()
	{
		if (OnAddValue != null)
			OnAddValue(-AddValue);
	}

}
