/*
 * Makes a shower curtain draggable along x only, within minPosition to maxPosition, unless
 * wc.numberTwo is set. Release always snaps it to ZavesaOtvorena. OpenCurtain and CloseCurtain
 * track _isCurtainOpen, so the curtain sound on the room's global source plays only on a change of
 * state. The Animator stays off until the first open.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragObject : MonoBehaviour
{
    public float minPosition = -5.8f;
    public float maxPosition = -2.3f;

    public AudioClip Anim_1;
    public AudioClip Anim_2;
    public AudioSource _audioSrc;

    private Vector3 screenPoint;
    private Vector3 offset;
    private Animator anim;
    private bool _isCurtainOpen;

    public void Awake(){
      anim = GetComponent<Animator>();
      anim.enabled = false;
    }

    void OnMouseDown()
    {
        if (!Managers.Player.wc.numberTwo)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
    }

    void OnMouseDrag()
    {
        if (!Managers.Player.wc.numberTwo)
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            // Only x follows the cursor, clamped to the range. For example, -6.5 becomes -5.8 and
            // -1.0 becomes -2.3; y and z keep their values.
            Vector3 _pos = new Vector3(Mathf.Clamp(curPosition.x, minPosition, maxPosition), transform.position.y, transform.position.z);
            transform.position = _pos;
        }
    }

    public void OnMouseUp()
    {
        // Snaps back on every release, wherever it was dragged and even when dragging was blocked.
        transform.position = Managers.Room.ZavesaOtvorena.position;
    }

    public void OpenCurtain(){
      if(!_isCurtainOpen)
      {
        Managers.Room.GlobalAudioSource.clip = Managers.Room.ShowerCurtainClose;
        Managers.Room.GlobalAudioSource.Play();
        anim.enabled = true;
        anim.Play("zavesaOtvori");
      }
      // PlayAnim_1 runs on every call, even when the curtain is already open.
      PlayAnim_1();
        _isCurtainOpen = true;
    }
    public void CloseCurtain()
    {
        if (_isCurtainOpen)
        {
            Managers.Room.GlobalAudioSource.clip = Managers.Room.ShowerCurtainClose;
            Managers.Room.GlobalAudioSource.Play();
        }
        _isCurtainOpen = false;
    }

    public void PlayAnim_1()
    {
        _audioSrc.Play();
    }
    public void PlayAnim_2()
    {
        // The 0.5 volume stays on the source, so later PlayAnim_1 calls also play at 0.5.
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
}
