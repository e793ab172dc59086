/*
 * Declares serializable UnityEvent subclasses that take nothing, a bool or an AudioClip, so Unity
 * can serialize them and edit them in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class AudioPlayerEvent : UnityEvent
{
}

[Serializable]
public class AudioPlayerBoolEvent : UnityEvent<bool>
{
}

[Serializable]
public class AudioRecorderEvent : UnityEvent
{
}

[Serializable]
public class AudioRecorderClipEvent : UnityEvent<AudioClip>
{
}
