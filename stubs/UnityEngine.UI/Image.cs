// Stand-in for Unity's UnityEngine.UI Image: plain data (sprite, fill amount, color), nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Kept between 0 and 1, as Unity does.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the RectTransform to the sprite's own size.
        public void SetNativeSize()
        {
            RectTransform rt = transform as RectTransform;
            if (m_Sprite == null || rt == null)
                return;
            rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }
}
