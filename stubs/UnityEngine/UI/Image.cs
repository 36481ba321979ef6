// Stands in for the Unity engine: Image, a UI sprite (sprite, fill amount and size kept, nothing drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        Sprite imageSprite;
        float fill = 1f;

        public Sprite sprite { get { return imageSprite; } set { imageSprite = value; } }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

        // A placeholder sprite has no pixel size, so an image's native size is the size it already has.
        public virtual float preferredWidth { get { return imageSprite == null ? 0f : rectTransform.rect.width; } }
        public virtual float preferredHeight { get { return imageSprite == null ? 0f : rectTransform.rect.height; } }
        public virtual void SetNativeSize()
        {
            if (imageSprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight);
        }
    }
}
