/*
 * Plays a click clip on pointer clicks through an AudioSource added in Start, only when
 * LANVOZASound.Single().isSoundOn is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour,IPointerClickHandler {
	public AudioClip click;
	private   AudioSource source;
	void Start()
	{
		source = gameObject.AddComponent<AudioSource>();
		source.clip=click;
		source.playOnAwake=false;
		source.loop=false;
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		if (LANVOZASound.Single ().isSoundOn) {
			source.Play ();
		}
	}

}
