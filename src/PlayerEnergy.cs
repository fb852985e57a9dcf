/*
 * The coroutine Start refreshes this Text once a second with the stored energy count over its
 * stored maximum.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerEnergy : MonoBehaviour
{
	private Text energy;

    private IEnumerator Start()
    {
        this.energy = GetComponent<Text>();
        while (true)
        {
            this.energy.text = "Energy: " + PlayerPrefs.GetInt("EnergyCount") + "/" + PlayerPrefs.GetInt("MaxEnergyCount");
            yield return new WaitForSeconds(1f);
        }
    }
}
