/*
 * A popup that describes a map, anchored at the position given to Active. It shows an Enter button
 * only when the car class passed in is available for that map. Calling Active while the popup is
 * open closes it if the map is the same. For a different map, it queues that map and plays the
 * hide animation, and OnEndFadeAnimation then hides the objects and opens the queued map. Reset
 * clears the state without animating.
 */
using System;
using RTLService;
using UnityEngine;
using UnityEngine.UI;

public class NotifPage : MonoBehaviour
{

	public GameObject MyGameObject;

	public MapSelectPage MyMapSelectPage;
	public RectTransform MyRectTransform;


	public Animator MyAnimator;
	public Text TitleText;
	public Text DesxText;
	public Text ErrorNotifText;
	public GameObject EnterButtonObj;
	public GameObject ErrorTextObj;
	public GameObject BackObj;

	private bool _isActive = false;

	private MapManager.Map _catchMap = null;
	private Vector2 _catchPos = Vector2.zero;

	private int _catchCarNumberClass = 0;
    

	public void Reset()
	{
		MyGameObject.SetActive(false);
		_isActive = false;
		
		showedMap = null;
		_catchMap = null;
	}

	
	public void Active(MapManager.Map map, Vector2 pos,int carNumberClass)
	{
		if (_isActive)
		{
			if (showedMap == map)
			{
				OnCloseClick();
			}
			else
			{
				_catchCarNumberClass = carNumberClass;
				_catchMap = map;
				_catchPos = pos;
				
				_isActive = false;
				MyAnimator.SetBool("Show", false);
			}
		}
		else
		{
			
			
			BackObj.SetActive(true);
			
			MyGameObject.SetActive(true);
			
			showedMap = map;
			// Clearing the queue here stops OnEndFadeAnimation from reopening the same map after
			// the next close.
			_catchMap = null;
			_catchPos = Vector2.zero;


			_isActive = true;
			
			TitleText.text = RTL.GetText(map.FarsiTitle, RTL.NumberFormat.Eastern);
			DesxText.text = RTL.GetText(map.FarsiDesc, RTL.NumberFormat.Default, false, 40);
			
			MyRectTransform.anchoredPosition = pos;


			Debug.Log(map.CarIsAvailble(carNumberClass));
			
			if (map.CarIsAvailble(carNumberClass))//دارای شرایط شرکت در ماموریت های
			{
				EnterButtonObj.SetActive(true);
				ErrorTextObj.SetActive(false);
			}
			else
			{
				
				EnterButtonObj.SetActive(false);
				ErrorTextObj.SetActive(true);

				// The * in the second text line is replaced with the map's MinClass.
				ErrorNotifText.text = "ﺪﯾﺎﺑ ﺩﻭﺭﻭ ىﺍﺮﺑ" + Environment.NewLine + "ﺪﺷﺎﺑ ﺮﺗﻻﺎﺑ ﺎﯾ * ﺱﻼﻛ ﺭﺩ".Replace("*",map.MinClass.ToString());

			}

			
			MyAnimator.SetBool("Show", true);

		}

	}

	
	private MapManager.Map showedMap = null;
	

	public void OnEndFadeAnimation()
	{
		 showedMap = null;
		 BackObj.SetActive(false);
		MyGameObject.SetActive(false);
		
		if (_catchMap != null)
		{
			Active(_catchMap,_catchPos,_catchCarNumberClass);
		}
	}

	public void OnCloseClick()
	{
		_isActive = false;
		MyAnimator.SetBool("Show", false);
	}
		
	public void OnMapSelectClick()
	{
		// Hides the panel without the animation and leaves _isActive and showedMap as they were.
		MyGameObject.SetActive(false);
		MyMapSelectPage.OnSelectClick();
	}

}
