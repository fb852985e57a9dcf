/*
 * Both top-bar buttons return to scene "1"; the right one first logs "Apply" and performs no other
 * work here.
 */
using UnityEngine;

[RequireComponent(typeof(TopBar))]
public class TopBarOptions : MonoBehaviour
{
    void Start()
    {
        var topBar = GetComponent<TopBar>();

        topBar.leftButton.onClick.AddListener(() =>
        {
            SceneLoader.SLoadScene("1");
        });

        topBar.rightButton.onClick.AddListener(() =>
        {
            Debug.Log("Apply");
            SceneLoader.SLoadScene("1");
        });
    }
}
