/*
 * Shows a row of passenger slots and an overflow marker. Referesh fills slots from the passenger
 * list with head sprites and hides each filled slot's empty item. RefreshLock runs on every
 * enable: the lock overlay and passenger button stay on only while DataBase.Instance.PlusPassenger
 * is not purchased, and the button hands off to CoreManager. The animator takes a Show trigger and
 * an Exiting flag, which PassengerExiting sets and PassengerExited clears.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mirror : MonoBehaviour {
	public Animator MyAnimator;
	public GameObject[] MyItemsObj;
	public Image[] MyItems;
	public Image[] MyPassengerImg;
	public GameObject[] MyPassengerObj;
	public GameObject PassengerPlusLock;
	public GameObject Over4Passenger;
	public Color ActiveColor;
	public Color DeactiveColor;
	public Sprite NullSprite;
	public Button PassengerButton;

	void OnEnable(){
		RefreshLock();
	}
	public void RefreshLock(){
		if(DataBase.Instance.PlusPassenger.Purchased){
			PassengerPlusLock.SetActive(false);
			PassengerButton.enabled = false;
		}else{
			PassengerPlusLock.SetActive(true);
			PassengerButton.enabled = true;
		}
	}
	public void OnClickPassenger(){
		CoreManager.Instance.NoHavePassengerPlus();
	}

	public void Show(){
		MyAnimator.SetTrigger("Show");
	}
	/// <summary>
	/// MyPassengerObj and MyPassengerImg must be at least as long as MyItemsObj, and passengers
	/// beyond MyItems.Length get no slot.
	/// </summary>
	public void Referesh(List<Passenger> p , int MaxSize, bool show = false){
		for(int i = 0 ; i < MyItemsObj.Length; i++){
			MyItemsObj[i].SetActive(true);
			MyPassengerObj[i].SetActive(false);
		}
		for(int i = 0; i < p.Count; i++){
			if(i < MyItems.Length){
				MyItemsObj[i].SetActive(false);
				MyPassengerObj[i].SetActive(true);
				MyPassengerImg[i].sprite = p[i].HeadSprite;
			}
		}
		// Without the purchase one slot counts as locked, so with 4 slots the marker shows at 4
		// passengers instead of 5.
		if(DataBase.Instance.PlusPassenger.Purchased){
			if(p.Count > MyItemsObj.Length ){
				Over4Passenger.SetActive(true);
			}else{
				Over4Passenger.SetActive(false);
			}
		}else{
			if(p.Count > MyItemsObj.Length - 1){
				Over4Passenger.SetActive(true);
			}else{
				Over4Passenger.SetActive(false);
			}
		}
	}
	public void PassengerExiting(){
		MyAnimator.SetBool("Exiting",true);
	}
	public void PassengerExited(){
		MyAnimator.SetBool("Exiting",false);
	}
}
