using UnityEngine;

/// <summary>
/// A resource won or lost, shown where it happened: the resource's sprite and its amount rise by
/// Rise screen units over Duration seconds, then go.
/// </summary>
public class ResourceAddedFeedback : MonoBehaviour
{
    private const float Rise = 40.0f;
    private const float Duration = 1.0f;

    private Sprite mSprite;
    private Vector2 mStart;
    private float mTime;

    public static void CreateFeedback(Vector2 position, string spriteName, string text)
    {
        GameObject textObject = AssetLoader.Instantiate<GameObject>("GUI/TextLithosBlack");
        textObject.name = "ResourceAddedFeedback";
        textObject.GetComponent<TextMesh>().text = text;
        ResourceAddedFeedback feedback = textObject.AddComponent<ResourceAddedFeedback>();
        feedback.mSprite = SpriteSet.InstanciateSprite(spriteName);
        feedback.mSprite.SetZ(-620);
        feedback.mStart = position;
        feedback.Place();
    }

    private void Place()
    {
        Vector2 position = mStart - new Vector2(0.0f, Rise * mTime / Duration);
        mSprite.SetCenterPosition(position);
        transform.position = new Vector3(position.x + mSprite.width, -position.y, -630.0f);
    }

    private void Update()
    {
        mTime += Time.deltaTime;
        if (mTime >= Duration)
        {
            mSprite.FreeSprite();
            Destroy(gameObject);
            return;
        }
        Place();
    }
}
