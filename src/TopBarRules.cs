/*
 * Pages through the serialized Text panels with cross-fades: right moves forward, left moves back,
 * and leaving either end of the range 0 to 2 loads scene "1".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TopBar))]
public class TopBarRules : MonoBehaviour
{
	[SerializeField]
	private Text[] panels;
	private int index;

    void Start()
    {
    	// Starts at 1 so only the first panel stays visible; the others fade out almost instantly.
    	for (int i = 1; i < panels.Length; i++)
    	{
    		panels[i].CrossFadeAlpha(0.0f, 0.01f, true);
    	}
    	
        var topBar = GetComponent<TopBar>();

        topBar.leftButton.onClick.AddListener(() =>
        {
        	if (index == 0)
        	{
        		SceneLoader.SLoadScene("1");
        	}
        	else
        	{
        		StartCoroutine(ChangeText(false));
        	}
        });

        topBar.rightButton.onClick.AddListener(() =>
        {
			// Index 2 is treated as the last page, so the right button there leaves instead of
			// advancing.
			if (index == 2)
			{
        		SceneLoader.SLoadScene("1");
			}
			else
			{
				StartCoroutine(ChangeText(true));
			}
        });
    }

	private IEnumerator ChangeText(bool isNext)
	{
		panels[index].CrossFadeAlpha(0.0f, 0.5f, true);

		// The index changes before the wait, so a tap during the fade already sees the new page.
		index = isNext ? index + 1 : index - 1;
		
		// The wait matches the fade-out time; for example, from index 1 a right tap fades panel 1
		// out, sets index 2, and fades panel 2 in half a second later.
		yield return new WaitForSeconds(0.5f);

		panels[index].CrossFadeAlpha(1.0f, 0.5f, true);
	}
}
