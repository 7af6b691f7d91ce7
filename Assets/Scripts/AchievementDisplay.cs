/*
 * Shows an unlock banner: plays a sound, places a background sprite near a screen corner and fills
 * its TextMesh with the localized unlock line and achievement name. A UnityTween then slides the
 * text while the sprite follows, and the banner frees itself when the tween finishes.
 * achievementString must be set before Start.
 */
using UnityEngine;

public class AchievementDisplay : MonoBehaviour
{
	public string achievementString;

	UnityTween tween;
	TextMesh textMesh;
	Sprite bg;

	int xPos = 1024;
	int yPos = 520;
	float textOffsetX = 32f;

	void Awake()
    {
		// Pulls the anchor in from the initial corner values by the Extensions offsets before
		// Start positions anything.
		xPos -= Extensions.Offset3_2X(0, 32);
		yPos -= Extensions.Offset3_2Y(0, 32);
    }

	// Use this for initialization
	void Start ()
    {
		AudioManager.PlaySFX("71_World_map_unlock_level");
		bg = SpriteSet.InstanciateSprite("achievement_box"); 
		
		gameObject.transform.localScale *= 0.280f; 
		
		bg.SetPosition(xPos, yPos);
		float bgoffsety = bg.height * 0.4f;
		
		
		textOffsetX += bg.width * 0.5f;
		// The transform uses -yPos where bg.SetPosition takes yPos, so the two coordinate systems
		// differ in y sign.
		gameObject.transform.position = new Vector3(xPos + textOffsetX, -yPos - bgoffsety, 0);
		
		textMesh = gameObject.GetComponent<TextMesh>();
		StringSizePair unlockText = LocalizationManager.GetLocalizedText("ACHIEVEMENT_UNLOCKED");
		StringSizePair achievementText = LocalizationManager.GetLocalizedText("ACHIEVEMENT_" + achievementString.ToUpperInvariant());
		
		textMesh.characterSize = unlockText.fontSize;
		textMesh.text = unlockText.str + "\n" + achievementText.str;		
		
        tween = gameObject.GetComponent<UnityTween>();
        tween.positions[0].tweenValue = gameObject.transform.position; 
        tween.positions[1].tweenValue = gameObject.transform.position; 
        // The tween runs between the final position and a point one background width to its left.
        tween.positions[0].tweenValue.x -= bg.width;
    }
	
	// Update is called once per frame
	void Update () 
	{	
		// The tween moves only the text, so the separate background sprite is realigned to it each
		// frame.
		bg.SetPosition(gameObject.transform.position.x - textOffsetX, bg.GetPosition().y);
		
		if (tween.IsTweenCompleted())
		{
			Finish();
		}
	}

	void Finish ()
	{
		// The background sprite is released on its own before the GameObject goes.
		bg.FreeSprite();
		Destroy(gameObject);
	}
}
