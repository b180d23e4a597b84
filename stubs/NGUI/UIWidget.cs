// Stand-in for NGUI's widgets (UIWidget, UIBasicSprite, UISprite, UILabel) and UISlider: the
// fields the scripts set and read. Nothing is drawn and no layout is computed.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        internal AnchorPoint Copy()
        {
            return (AnchorPoint)MemberwiseClone();
        }

        public override string ToString()
        {
            return (target ? target.name : "none") + " " + relative.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public float alpha = 1f;
    public int depth;
    public int width = 100;
    public int height = 100;
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t;
        rightAnchor.target = t;
        bottomAnchor.target = t;
        topAnchor.target = t;
    }

    /// <summary>
    /// Nothing is laid out here: the anchors keep the values they were given.
    /// </summary>
    public void UpdateAnchors()
    {
    }

    internal override Component Clone()
    {
        UIWidget copy = (UIWidget)base.Clone();
        copy.leftAnchor = leftAnchor.Copy();
        copy.rightAnchor = rightAnchor.Copy();
        copy.bottomAnchor = bottomAnchor.Copy();
        copy.topAnchor = topAnchor.Copy();
        return copy;
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    /// <summary>
    /// A plain field here; NGUI's value is a property that clamps to 0 to 1 and notifies its
    /// listeners when set.
    /// </summary>
    public float value;
}
