/*
 * Re-shows its effect and its pickup object with every direct child on each enable, and spins the
 * object by -3 degrees about Y on each update.
 */
using UnityEngine;

public class Diamonds : MonoBehaviour
{

    public GameObject Obj;
    public GameObject effect_electric_fan;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        if (effect_electric_fan != null)
        {
            effect_electric_fan.SetActive(true);
        }
        if (Obj != null)
        {
            Obj.gameObject.SetActive(true);
            for (int i = 0; i < Obj.transform.childCount; i++)
            {
                Obj.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The step is per frame, not per second: 180 degrees per second at 60 frames per second.
        Obj.transform.Rotate(new Vector3(0, -1, 0) * 3);


    }


}
