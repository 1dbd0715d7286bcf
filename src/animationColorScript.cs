/*
 * Tweens the material color between green and red, two seconds each way, forever. Each tween
 * starts the next one from its completion callback.
 */
using UnityEngine;
using DG.Tweening;

public class animationColorScript : MonoBehaviour
{

    bool value;
    Color color;
	// Use this for initialization
	void Start ()
    {
        value = false;
        color = Color.green;
        Rchange(color);
    }

    void change()
    {
        value = true;
    }
    void Rchange(Color colorr)
    {
        GetComponent<MeshRenderer>().material.DOColor(colorr, 2).OnComplete(() => {

            if (!value)
            {
                Rchange(Color.red);
                // Set after the nested call, so it overrides that call's reset, and the red
                // tween's completion picks green.
                value = true;
            }
            else
            {
                Rchange(Color.green);
                value = false;
            }
        });
        value = false;
    }
}
