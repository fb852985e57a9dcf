/*
 * Checks that NotificationCenter delivers a posted name to each kind of observer: a component
 * whose method shares the name, a component with a named method, a UnityAction and a UnityEvent.
 * It also covers posts from a NotificationSender button and from an OnEnableEvent in a registered
 * scene. Listener records each call in heard, so one ordered list shows which deliveries happened,
 * while the counters actions and events cover the delegate observers. After the Ping observer is
 * removed and the listener is destroyed, the same posts must leave the list and the counters
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class Listener : MonoBehaviour
{
    public List<string> heard = new List<string>();

    void Ping(Notification notification)
    {
        heard.Add("Ping " + notification.data);
    }

    void Pong()
    {
        heard.Add("Pong");
    }
}

public class NotificationTests : Harness
{
    // Job 17: observers by component, method name, UnityAction and UnityEvent; removal; destroyed
    // observers skipped; NotificationSender and OnEnableEvent in a scene.
    [Fact]
    public void CenterReachesEachKindOfObserver()
    {
        Engine.RegisterScene("17", () =>
        {
            new GameObject("Listener").AddComponent<Listener>();
            Button send = new GameObject("Send").AddComponent<Button>();
            NotificationSender sender = send.gameObject.AddComponent<NotificationSender>();
            sender.notificationName = "Ping";
            send.onClick.AddListener(sender.PostNotification);
            GameObject panel = new GameObject("Panel");
            panel.AddComponent<OnEnableEvent>().onEnableEvent.AddListener(() => NotificationCenter.DefaultCenter().PostNotification(null, "Ping", "enabled"));
            // Left inactive so the OnEnableEvent post fires only when the test activates the
            // panel, after the other posts, which keeps it last in heard.
            panel.SetActive(false);
        });
        Program.Start();
        SceneManager.LoadScene("17");
        Engine.Frame();
        NotificationCenter center = NotificationCenter.DefaultCenter();
        Listener listener = Program.Find<Listener>("Listener");
        int actions = 0, events = 0;
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(() => events++);
        center.AddObserver(listener, "Ping");
        center.AddObserver(listener, "Pong");
        // The notification Named calls Listener's Pong, so the list gets a second Pong.
        center.AddObserver(listener, "Named", "Pong");
        center.AddObserver(listener, "Action", () => actions++);
        center.AddObserver(listener, "Event", unityEvent);

        center.PostNotification(null, "Ping", 5);
        center.PostNotification("Pong");
        center.PostNotification("Named");
        center.PostNotification("Action");
        center.PostNotification("Event");
        Do("click Send");
        Engine.Roots.First(r => r.name == "Panel").SetActive(true);
        // The Send click posts Ping with no data, giving "Ping " with nothing after the space.
        Assert.Equal(new[] { "Ping 5", "Pong", "Pong", "Ping ", "Ping enabled" }, listener.heard);
        Assert.Equal((1, 1), (actions, events));

        center.RemoveObserver(listener, "Ping");
        center.PostNotification(null, "Ping", 6);
        Object.Destroy(listener.gameObject);
        center.PostNotification("Named");
        center.PostNotification("Action");
        center.PostNotification("Event");
        Assert.Equal(5, listener.heard.Count);
        Assert.Equal((1, 1), (actions, events));
    }
}
