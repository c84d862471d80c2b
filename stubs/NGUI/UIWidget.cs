// Stand-in for the NGUI widget library: a widget's colour, alpha, depth, size and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, Bottom, BottomRight }

	public enum AspectRatioSource { Free }

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

	/// <summary>
	/// Called with the material before the widget is drawn; the stand-in draws nothing.
	/// </summary>
	public UIDrawCall.OnRenderCallback onRender;

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>
	/// The widget's rectangle in its own space, placed by the pivot.
	/// </summary>
	public Bounds CalculateBounds()
	{
		Vector2 po = NGUIMath.GetPivotOffset(mPivot);
		Vector3 min = new Vector3(-po.x * mWidth, -po.y * mHeight, 0f);
		Bounds b = new Bounds();
		b.SetMinMax(min, min + new Vector3(mWidth, mHeight, 0f));
		return b;
	}

	/// <summary>
	/// NGUI looks the widget's panel up again here; the stand-in keeps no link to a panel, so there is nothing to do.
	/// </summary>
	public void ParentHasChanged() { }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	protected Flip mFlip = Flip.Nothing;
	protected float mFillAmount = 1f;

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
