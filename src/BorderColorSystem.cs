/*
 * Singleton screen border. It tints an image with either any colour or the colour of a traffic
 * light state, raises the animator's Show flag, and lowers that flag on Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class BorderColorSystem : MonoBehaviour 
{
    static BorderColorSystem _refrence = null;

    public static BorderColorSystem Instance
    {
        get { return _refrence; }
    }
    private void Awake()
    {
        _refrence = this;
    }
    private void OnDisable()
    {
        Destroy(_refrence);
    }

    public Image BorderImage;
    public Animator MyAnimator;

    public void Show(Color C)
    {
        BorderImage.color = C;
        MyAnimator.SetBool("Show",true);
    }
    public void Show(TrafficLightState s)
    {
        switch (s)
        {
            case TrafficLightState.Green:
                BorderImage.color = Color.green;
                break;
            case TrafficLightState.Yellow:
                BorderImage.color = Color.yellow;
                break;
            case TrafficLightState.Red:
                BorderImage.color = Color.red;
                break;
            // An unlisted state keeps the previous colour but still shows the border.
            default:
                break;
        }
        MyAnimator.SetBool("Show", true);
    }
    public void Hide()
    {
        MyAnimator.SetBool("Show", false);
    }
}
