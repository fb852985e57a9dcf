/*
 * Keeps a regenerating energy balance in PlayerPrefs that limits how often games can start. The
 * first run stores defaults, and a Parse query for the first EnergyData object can then replace
 * the maximum, the regeneration time and the cost per game. EnergyTimer first grants energy for
 * the time elapsed since the saved next-grant time, then checks once a second. StartNewGame spends
 * the cost only when IsEnoughEnergy passes, and IsEnoughEnergy shows a message when it fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Parse;
using System;

public class Energy : MonoBehaviour {

    private InfoPanel infopanel;
    public static Energy instance;
    List<int> parsedata = new List<int>();

    private void Awake()
    {
        instance = this;
        infopanel = GetComponent<InfoPanel>();
        InitializeEnergy();
    }
    
    private void InitializeEnergy()
    {
        if (IsFirstInitialization())
        {
            PlayerPrefs.SetInt("IsFirstInitialization", 1);
            // Defaults: 50 of 50 energy, one energy per 600 seconds and 5 per game, so a full
            // balance covers ten games.
            PlayerPrefs.SetInt("EnergyCount", 50);
            PlayerPrefs.SetInt("MaxEnergyCount", 50);
            PlayerPrefs.SetInt("TimePerEnergy", 600);
            PlayerPrefs.SetInt("EnergyPerGame", 5);
            PlayerPrefs.SetString("NextEnergyTime", DateTime.Now.ToString());
        }
        // The Parse callback may run off the main thread, so it only fills a list, under a lock;
        // this poll copies the values into PlayerPrefs on the main thread.
        InvokeRepeating("InitParseData", 0.1f, 0.1f);
        ParseQuery<ParseObject> query = ParseObject.GetQuery("EnergyData");
        query.FirstAsync().ContinueWith(t => {
            ParseObject obj = t.Result;
            lock (parsedata)
            {
                parsedata.Add(obj.Get<int>("MaxEnergyCount"));
                parsedata.Add(obj.Get<int>("TimePerEnergy"));
                parsedata.Add(obj.Get<int>("EnergyPerGame"));
            }
        });
        StartCoroutine(EnergyTimer());
    }

    private void InitParseData()
    {
        lock (parsedata)
        {
            // The values are written only once all three server values have arrived; CancelInvoke
            // then stops this poll.
            if(parsedata.Count == 3)
            {
                PlayerPrefs.SetInt("MaxEnergyCount", parsedata[0]);
                PlayerPrefs.SetInt("TimePerEnergy", parsedata[1]);
                PlayerPrefs.SetInt("EnergyPerGame", parsedata[2]);
                CancelInvoke();
            }
        }
    }

    private IEnumerator EnergyTimer()
    {
        DateTime addEnergyTime = DateTime.Parse(PlayerPrefs.GetString("NextEnergyTime"));
        // This loop catches up without yielding, granting one energy per elapsed interval. With
        // 600 seconds per energy and the saved time 25 minutes past, it grants three and sets the
        // next time 5 minutes ahead. Reaching the maximum restarts the interval from now.
        while (DateTime.Now >= addEnergyTime)
        {
            addEnergyTime = addEnergyTime.AddSeconds(PlayerPrefs.GetInt("TimePerEnergy"));
            PlayerPrefs.SetString("NextEnergyTime", addEnergyTime.ToString());
            AddEnergy(1);
            if (GetEnergyCount() == GetMaxEnergyCount())
            {
                addEnergyTime = DateTime.Now.AddSeconds(PlayerPrefs.GetInt("TimePerEnergy"));
                PlayerPrefs.SetString("NextEnergyTime", addEnergyTime.ToString());
                break;
            }
        }

        while (true)
        {
            // The grant time keeps advancing even when the balance is full, because AddEnergy only
            // clamps.
            if (DateTime.Now >= addEnergyTime)
            {
                addEnergyTime = addEnergyTime.AddSeconds(PlayerPrefs.GetInt("TimePerEnergy"));
                PlayerPrefs.SetString("NextEnergyTime", addEnergyTime.ToString());
                AddEnergy(1);
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void AddEnergy(int value)
    {
        // The balance is clamped at the maximum: 48 plus 5 with a maximum of 50 gives 50.
        if (PlayerPrefs.GetInt("EnergyCount") + value > PlayerPrefs.GetInt("MaxEnergyCount"))
        {
            PlayerPrefs.SetInt("EnergyCount", PlayerPrefs.GetInt("MaxEnergyCount"));
        }
        else
        {
            PlayerPrefs.SetInt("EnergyCount", PlayerPrefs.GetInt("EnergyCount") + value);
        }
    }

    public int GetEnergyCount()
    {
        return PlayerPrefs.GetInt("EnergyCount");
    }

    public int GetMaxEnergyCount()
    {
        return PlayerPrefs.GetInt("MaxEnergyCount");
    }
   
    public int GetTimePerEnergy()
    {
        return PlayerPrefs.GetInt("TimePerEnergy");
    }
   
    public int GetEnergyPerGame()
    {
        return PlayerPrefs.GetInt("EnergyPerGame");
    }

    public bool StartNewGame()
    {
        if (IsEnoughEnergy())
        {
            PlayerPrefs.SetInt("EnergyCount", GetEnergyCount() - GetEnergyPerGame());
            return true;
        }
        return false;
    }

    public bool IsEnoughEnergy()
    {
        if (GetEnergyCount() >= GetEnergyPerGame())
        {
            return true;
        }
        try
        {
            // If no InfoPanel is found, the call throws, and the catch shows the message on this
            // object's own panel.
            FindObjectOfType<InfoPanel>().ShowMessage("Not enough energy to start new game.", "Okay");
        }
        catch
        {
            infopanel.ShowMessage("Not enough energy to start new game.", "Okay");
        }
        return false;
    }
    
    private bool IsFirstInitialization()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so only a first run sees 0.
        return (PlayerPrefs.GetInt("IsFirstInitialization") == 0);
    }
}
