/*
 * Queues notification requests keyed by their delay in seconds and, when asked, sends one of them
 * to the Android side. SendQueuedNotification picks the shortest delay above timeThreshold and
 * draws a random text from the database list named by the queued message. It sends that text and
 * then drops the whole queue.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class NotificationManager : MonoBehaviour, IGameManager
{
	private Dictionary<long, string> _notifications;

	[SerializeField]
	private long timeThreshold = 15L;

	public ManagerStatus status { get; private set; }

	public void Startup()
	{
		_notifications = new Dictionary<long, string>();
		status = ManagerStatus.Started;
	}

	public void QueueNotification(long delay, string message)
	{
		// A second request with the same delay is ignored, and the first message stays.
		if (!_notifications.ContainsKey(delay))
		{
			_notifications.Add(delay, message);
		}
	}

	public void SendQueuedNotification()
	{
		List<long> list = _notifications.Keys.ToList();
		list.Sort();
		foreach (long key in list)
		{
			// With delays 10, 30 and 60 and the default threshold of 15, the 30 is sent and all
			// three are cleared. If no delay is above the threshold, the queue is kept.
			if (key > timeThreshold)
			{
				List<string> stringValue = Managers.Database.GetStringValue("notification", _notifications[key]);
				string message = stringValue[Random.Range(0, stringValue.Count)];
				SandNotification(key, message);
				_notifications.Clear();
				break;
			}
		}
	}

	public void SandNotification(long delay, string message)
	{
		if (!Application.isEditor)
		{
			// Outside the editor, this calls a method on the current Android activity and passes
			// one string of the form "delay-message".
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidJavaObject.Call("SandNotification", delay + "-" + message);
				}
			}
		}
	}
}
