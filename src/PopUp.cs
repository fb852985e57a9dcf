/*
 * Holds one promotional pop-up, filled from a parsed JSON object. Every key must be present, and
 * credit and timer must parse as integers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PopUp
{
    public string title;
    public string description;
    public int credit;
    public string linkButton;
    public string closeButton;
    public string link;
    public int timer;
	/// <summary>
	/// Names the PopUpScreen whose tool shows this pop-up; matched ignoring case.
	/// </summary>
	public string screen;

	public PopUp(IDictionary dict)
	{
        title = dict["title"].ToString();
        description = dict["description"].ToString();
        credit = int.Parse(dict["credit"].ToString());
        linkButton = dict["link_button_text"].ToString();
        closeButton = dict["close_button_text"].ToString();
        link = dict["button_link"].ToString();
        timer = int.Parse(dict["timer"].ToString());
		screen = dict ["screen"].ToString ();
	}

}
