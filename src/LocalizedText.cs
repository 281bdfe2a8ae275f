/*
 * Fills the sibling TextMesh with the localized string for key, then swaps in the locale's font
 * and material. Start and SetKey both run UpdateText as a coroutine, so text, font and collider
 * change over the following frames.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (TextMesh))]
public class LocalizedText : MonoBehaviour {
	
	public string key;

	private TextMesh _text;

	public int wordWrapAt;
	public bool addSpaces;
	
	public virtual void Awake () {
		_text = (TextMesh)GetComponent(typeof(TextMesh));
	}
	public virtual void Start () {
		StartCoroutine_Auto(UpdateText());
	}


	public virtual System.Collections.IEnumerator UpdateText () {
		if (!string.IsNullOrEmpty(key)) {
			if (!_text) _text = (TextMesh)GetComponent(typeof(TextMesh));
			var filters = GetComponents<TextFilter>();
			// Each TextFilter on this object is a format argument in component order, so {0} in
			// the localized string becomes the first filter's ToString.
			_text.text = string.Format(Localization.Do(key), filters);
			
			if (wordWrapAt != 0) _text.text = Utils.WordWrap(_text.text, wordWrapAt);
			
			if (addSpaces) {
				string newString = string.Empty;
				foreach (char c in _text.text) {
					// Puts a space after every character, the last one included, so "AB" becomes
					// "A B ".
					newString += c + " ";
				}
				_text.text = newString;
			}
		}
		
		var font = Localization.GetFont();

		if (font != null) {
			var importedSize = Localization.GetImportedSize(_text.font);

			if (importedSize != 0) {
				// Scales characterSize by how the current font's imported size compares to the
				// locale font's; for example 64 against 32 doubles it.
				var ratio = importedSize / font.importedSize;
				_text.characterSize = _text.characterSize * ratio;
                // The shared MenuButton.localizedScale is set to 0.65 only when the locale is
                // "Japanese", and to 1 for any other locale.
                if (Localization.GetLocale() == "Japanese") MenuButton.localizedScale = 0.65f;
                else MenuButton.localizedScale = 1.0f;
			}
			_text.font = font.font;
			// Keeps the tint of the old shared material on the new per-object material.
			var color = renderer.sharedMaterial.color;
			renderer.material = font.material;
			renderer.material.color = color;
			yield return null;
			if (collider) {
				// Destroy only takes effect at the end of the frame, so the box collider is added
				// a frame later, after the text has its new shape.
				Object.Destroy(collider);
				yield return null;
				gameObject.AddComponent(typeof (BoxCollider));
			}
		}
	}
	
	public virtual void SetKey ( string key ) {
		this.key = key;
		StartCoroutine_Auto(UpdateText());
	}
}
