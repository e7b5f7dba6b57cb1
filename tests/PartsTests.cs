/*
 * Tests of single parts outside a full round: the guide arrow and FPS text in play-scene,
 * PoolManager with pooling on and off, the rectangle TODUIButton computes, and the slide of the
 * Notification. Pool builds a PoolManager for one Orc prefab with two copies, honouring the
 * usePool switch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	[Fact]
	public void PlaySceneArrowFadesOutAndGoesWhileTheFpsReads60()
	{
		Load("play-scene");
		// The arrow is fully opaque at 2.9 s, about half faded at 3.5 s, and removed by 4.1 s.
		Wait(2.9f);
		Assert.Equal(1f, Find("GuideArrow").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal("FPS: 60.00", Text("FPSMonitor"));
		Wait(0.6f);
		Assert.InRange(Find("GuideArrow").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
		Wait(0.6f);
		Assert.Null(Find("GuideArrow"));
	}

	private static PoolManager Pool(bool usePool)
	{
		GameObject prefab = null;
		Engine.MakeAssets(() => prefab = new GameObject("Orc"));
		PoolManager pool = new GameObject("PoolManager").AddComponent<PoolManager>();
		pool.USE_POOL = usePool;
		pool.GameObjectInPool = new PoolObject[] { new PoolObject { ObjectInPool = prefab, NumberObjectInPool = 2, PoolId = PoolManager.PoolType.PoolOrc } };
		pool.InitPools(null);
		return pool;
	}

	[Fact]
	public void PoolHandsOutAParkedCopyAndParksItAgain()
	{
		PoolManager pool = Pool(true);
		Assert.Null(Find("Orc(Clone)"));
		GameObject orc = PoolManager.Instance.GetObjectFromPool(PoolManager.PoolType.PoolOrc);
		Assert.True(orc.activeSelf);
		// Pooled copies wait at (20, 0, 0), and they are moved back there when returned.
		Assert.Equal(new Vector3(20, 0, 0), orc.transform.position);
		orc.transform.position = Vector3.zero;
		pool.GetBackObjectIntoPool(orc, PoolManager.PoolType.PoolOrc);
		Assert.False(orc.activeSelf);
		Assert.Equal(new Vector3(20, 0, 0), orc.transform.position);
		// With two copies in the pool, the next request hands out the other waiting copy first,
		// and only then the one just returned.
		Assert.NotSame(orc, pool.GetObjectFromPool(PoolManager.PoolType.PoolOrc));
		Assert.Same(orc, pool.GetObjectFromPool(PoolManager.PoolType.PoolOrc));
	}

	[Fact]
	public void PoolOffInstantiatesAndDestroys()
	{
		PoolManager pool = Pool(false);
		GameObject orc = pool.GetObjectFromPool(PoolManager.PoolType.PoolOrc);
		Assert.Single(Engine.Objects(), o => o.name == "Orc(Clone)");
		pool.GetBackObjectIntoPool(orc, PoolManager.PoolType.PoolOrc);
		// Without pooling the returned object is destroyed, and it disappears only after one
		// engine step.
		Engine.Step();
		Assert.Null(Find("Orc(Clone)"));
	}

	[Fact]
	public void UIButtonRectIsCentredOnThePercentAndSizedByPercentOrTexture()
	{
		Engine.MakeAssets(() => Engine.AddResource("Images/play", new Texture2D { width = 96, height = 48 }));
		TODUIButton byPercent = new TODUIButton(new Vector3(50, 25, 0), new Vector3(20, 10, 0), "Images/play", "Images/none", 480, 800);
		Rect r = byPercent.Button_Rect;
		// Worked example on a 480×800 screen: the centre at 50 % and 25 % is (240, 200);
		// subtracting half of 96×48 gives x 192 and y 176.
		Assert.Equal(new[] { 192f, 176f, 96f, 48f }, new[] { r.x, r.y, r.width, r.height });
		Assert.Equal(96, byPercent.GUIStyle.normal.background.width);
		// No resource exists for "Images/none", so the pressed state has no background.
		Assert.Null(byPercent.GUIStyle.active.background);
		r = new TODUIButton(new Vector3(50, 50, 0), "Images/play", "Images/play", 480, 800).Button_Rect;
		// At 50 % height the centre is y 400, and subtracting 24 gives 376.
		Assert.Equal(new[] { 192f, 376f, 96f, 48f }, new[] { r.x, r.y, r.width, r.height });
	}

	[Fact]
	public void NotificationSlidesDownWaitsThreeSecondsAndSlidesBack()
	{
		Load("play-scene");
		GameObject notice = Find("NotificationMessage");
		notice.GetComponent<Notification>().Pop();
		// Pop also plays the unlock sound.
		Assert.Equal("sound-unlock", Find("SoundManager").GetComponent<AudioSource>().clip.name);
		Wait(0.5f);
		// The notification slides from its rest at 4.5 down to 3.65, holds there about three
		// seconds, then slides back up to 4.5.
		Assert.InRange(notice.transform.position.y, 3.66f, 4.49f);
		Wait(1f);
		Assert.Equal(new Vector3(0, 3.65f, -3), notice.transform.position);
		Wait(2.8f);
		Assert.Equal(3.65f, notice.transform.position.y);
		Wait(0.5f);
		Assert.InRange(notice.transform.position.y, 3.66f, 4.49f);
		Wait(1.5f);
		Assert.Equal(new Vector3(0, 4.5f, -3), notice.transform.position);
	}
}
