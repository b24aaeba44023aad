/*
 * Checks drawing helpers and small UI widgets one component at a time, most often building them
 * inside Engine.Compose instead of playing a level. The drawing tests compare meshes, line points,
 * transforms and UVs with what the components compute. These cover the ring target, the background
 * quad, the bezier line and its rider, rotation, camera shake, the gun's aim tween and the red dot
 * lens. The widget tests cover greying, a light image, a camera rect keeper, click sounds and a
 * drag panel. VectorNear and RectNear let the assertions compare vectors and rects within 0.01.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DrawingTests : World
{
    /// <summary>
    /// Hands back whatever the build callback stored while running inside Engine.Compose.
    /// </summary>
    static T Compose<T>(System.Func<T> build)
    {
        T made = default(T);
        Engine.Compose(() => made = build());
        return made;
    }

    [Fact]
    public void RoundTargetRendererBuildsRingsAndNumbersOnce()
    {
        ShootingTarget target = Compose(() => Object.Instantiate(Scenes.targetPrefab).GetComponentInChildren<ShootingTarget>());
        target.roundMaterial = new Material();
        target.GetRingData(0).color = Color.red;
        target.GetRingData(4).fontColor = Color.green;
        target.AddRoundTargetRenderer();
        Assert.Single(target.GetComponentsInChildren<RoundTargetRenderer>());
        target.roundTargetRenderer.RestMesh(target);
        Mesh mesh = target.roundTargetRenderer.GetComponent<MeshFilter>().sharedMesh;
        // The expected counts work out to 36 * 19 + 4 + 64 = 752 vertices and 36 * 27 + 102 = 1074
        // indices, that is 358 triangles.
        Assert.Equal(36 * (3 + 4 * 4) + 4 + 4 * 16, mesh.vertices.Length);
        Assert.Equal(36 * (3 + 4 * 6) + 17 * 6, mesh.triangles.Length);
        // Ring 0's colour is on the first vertex and ring 4's font colour on the last. Vertex 2
        // sits at the centre, and vertex 0 lies at a fifth of targetRadius.
        Assert.Equal(Color.red, mesh.colors[0]);
        Assert.Equal(Vector3.zero, mesh.vertices[2]);
        Assert.Equal(target.targetRadius / 5, mesh.vertices[0].magnitude, 4);
        Assert.Equal(Color.green, mesh.colors[mesh.colors.Length - 1]);
        // Index 36 * 19 = 684 is the first vertex after that block, and its UV is (0.625, 0.375).
        Assert.Equal(new Vector2(0.625f, 0.375f), mesh.uv[36 * 19]);
        Assert.Equal(target.roundMaterial.mainTexture, target.roundTargetRenderer.GetComponent<MeshRenderer>().material.mainTexture);
        target.RemoveTargetRenderer();
        Assert.Empty(target.GetComponentsInChildren<RoundTargetRenderer>());
    }

    [Fact]
    public void TheLevelsAndTheBattlesRingTargetsDrawTheirRings()
    {
        // The same 752-vertex count is expected for the ring targets of Level1 and of the battle
        // level.
        foreach (GameLevel level in new[] { Level1, Scenes.battleLevel })
        {
            PlayLevel(level);
            ShootingTarget target = Game.targetSetting.GetComponentInChildren<ShootingTarget>();
            Assert.Equal(36 * (3 + 4 * 4) + 4 + 4 * 16, target.roundTargetRenderer.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
        }
    }

    [Fact]
    public void BackgroundRendererMakesAScreenShapedQuadForAnOrthographicCamera()
    {
        PlayLevel(Level1);
        Camera camera = Object.FindObjectsOfType<GameBackgroundRenderer>()[0].GetComponent<Camera>();
        Assert.True(camera.orthographic);
        Assert.Equal(1, camera.orthographicSize);
        Mesh mesh = camera.GetComponentInChildren<MeshFilter>().mesh;
        // The quad's corners are ±1080/1920 ≈ ±0.5625 across and ±1 high, which matches
        // orthographicSize 1. Its two triangles share the edge between vertices 1 and 2.
        Assert.Equal(new Vector3(-1080f / 1920, 1, 0), mesh.vertices[0]);
        Assert.Equal(new Vector3(1080f / 1920, -1, 0), mesh.vertices[3]);
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
    }

    [Fact]
    public void BezierLineFollowsTheCurveAndBezierTestRidesItBackAndForth()
    {
        Cyvotor_BezierCurve curve = Compose(() =>
        {
            GameObject go = Scenes.New("Curve");
            // For the three points, t = 0.5 gives 0.25·(0,0) + 0.5·(2.5,5) + 0.25·(5,0) = (2.5,
            // 2.5).
            Cyvotor_BezierCurve c = Scenes.Data(go.AddComponent<Cyvotor_BezierCurve>(), "m_points", new[] { Vector3.zero, new Vector3(2.5f, 5, 0), new Vector3(5, 0, 0) });
            go.AddComponent<Cyvotor_BezierCurveLineRender>().bezierCurve = c;
            Scenes.New("Rider").AddComponent<BezierTest>().curve = c;
            return c;
        });
        LineRenderer line = curve.GetComponent<LineRenderer>();
        // The line has one position per 0.1 of length, plus the end. A length of 7.4, for example,
        // gives 75 positions, about 0.1 apart.
        Assert.Equal((int)(curve.curveLenght / 0.1f) + 1, line.positionCount);
        Assert.InRange(curve.curveLenght, 7.3f, 7.5f);
        Assert.Equal(new Vector3(2.5f, 2.5f, 0), curve.GetPointInCurve(0.5f));
        Assert.Equal(new Vector3(5, 0, 0), line.GetPosition(line.positionCount - 1));
        Assert.InRange(Vector3.Distance(line.GetPosition(10), line.GetPosition(11)), 0.08f, 0.12f);

        // After moving the curve up by 1, the line's end follows to (5, 1, 0) one frame later.
        curve.transform.position = new Vector3(0, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(5, 1, 0), line.GetPosition(line.positionCount - 1));

        Transform rider = Object.FindObjectsOfType<BezierTest>()[0].transform;
        // Five seconds in, the rider is near the curve's midpoint in x. Seven seconds later, it is
        // between x = 3.5 and 4.6.
        Engine.Run(5);
        Assert.Equal(curve.GetPointInCurve(0.5f).x, rider.position.x, 1);
        Engine.Run(7);
        Assert.InRange(rider.position.x, 3.5f, 4.6f);
    }

    [Fact]
    public void RotateObjectTurnsByItsSpeedPerSecondInItsSpace()
    {
        Cyvotor_RotateObject local = Compose(() =>
        {
            Transform parent = Scenes.New("Parent").transform;
            // Both children sit under a parent turned 90° about z and spin at 45° a second about
            // y. One spins in its own space, the other in world space.
            parent.localEulerAngles = new Vector3(0, 0, 90);
            Cyvotor_RotateObject r = Scenes.New("Local", parent).AddComponent<Cyvotor_RotateObject>();
            r.rotateSpeed = new Vector3(0, 45, 0);
            Cyvotor_RotateObject w = Scenes.New("World", parent).AddComponent<Cyvotor_RotateObject>();
            w.rotateSpeed = new Vector3(0, 45, 0);
            w.space = Space.World;
            return r;
        });
        Engine.Frames(120);
        // After 120 frames each has turned 90°. Locally, forward goes (0,0,1) → (1,0,0), which the
        // parent maps to (0,1,0). In world space, (0,0,1) turns straight to (1,0,0).
        Assert.Equal(new Vector3(0, 1, 0), local.transform.forward, new VectorNear());
        Assert.Equal(new Vector3(1, 0, 0), local.transform.parent.Find("World").forward, new VectorNear());
    }

    [Fact]
    public void CameraShakeMovesThroughRandomOffsetsAndBack()
    {
        CameraShake shake = Compose(() => Scenes.New("Camera").AddComponent<CameraShake>());
        shake.transform.position = new Vector3(1, 2, 3);
        shake.ToShake();
        float farthest = 0;
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            farthest = Mathf.Max(farthest, Vector3.Distance(shake.transform.position, new Vector3(1, 2, 3)));
        }
        // Within 30 frames the shake strays between 0.05 and 0.35 from the rest point and ends
        // back on it exactly.
        Assert.InRange(farthest, 0.05f, 0.35f);
        Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);

        // Shaken again mid-shake, it still comes back to where it rests.
        shake.ToShake();
        Engine.Frames(3);
        shake.ToShake();
        Engine.Frames(30);
        Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);
    }

    [Fact]
    public void GunToAimTweenMovesFromTheViewCornerToTheAimPointAndBack()
    {
        Camera camera = null;
        GunToAimTween gun = Compose(() =>
        {
            camera = Scenes.New("GunCamera").AddComponent<Camera>();
            // The camera's culling mask 1 << 8 = 256 sees only layer 8, the layer the gun is put
            // on.
            camera.cullingMask = 1 << 8;
            GameObject go = Scenes.New("Gun", Scenes.New("Root", camera.transform).transform);
            go.layer = 8;
            return Scenes.Data(go.AddComponent<GunToAimTween>(), "m_startPosition", new Vector3(-1, 0, 0), "m_startDistance", 1f, "m_positionSize", 0.25f);
        });
        gun.ResetPoses();
        Vector3[] corners = Cyvotor_Tools.GetCorners(camera, 1);
        float width = Vector3.Distance(corners[2], corners[3]);
        // After ResetPoses, the gun sits at the view's corner 3 at distance 1, moved in by a
        // quarter of the view's width.
        Assert.Equal(corners[3] - new Vector3(width * 0.25f, 0, 0), gun.transform.position, new VectorNear());

        float distance = gun.transform.position.magnitude;
        gun.Play(0.8f, camera, gun.transform);
        Engine.Run(0.4f);
        // Halfway through the 0.8 second play, the gun is still off the camera's axis. After 0.9
        // seconds it is on the axis, 0.11 nearer than its distance from the origin.
        Assert.NotEqual(0, camera.transform.InverseTransformPoint(gun.transform.position).x, 2);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, distance - 0.11f), camera.transform.InverseTransformPoint(gun.transform.position), new VectorNear());
        gun.ResetPoses();
        Assert.Equal(corners[3] - new Vector3(width * 0.25f, 0, 0), gun.transform.position, new VectorNear());
    }

    [Fact]
    public void TheMainCameraRendersIntoTheRedDotLensWhoseUvsFollowItsPlace()
    {
        PlayLevel(Level1);
        Engine.Frame();
        // The main camera renders into a screen-wide texture, which is both the active render
        // texture and the red dot lens's main texture.
        RenderTexture texture = Player.mainCamera.targetTexture;
        Assert.Equal(Screen.width, texture.width);
        Assert.Same(texture, RenderTexture.active);
        Assert.Same(texture, Player.redDot.lens.sharedMaterial.mainTexture);
        Vector2[] uv = Player.redDot.lens.GetComponent<MeshFilter>().mesh.uv;
        // The lens UVs cover only a uSize-wide part of the texture, and that part moves once the
        // player aims.
        Assert.NotEqual(new Vector2(0, 1), uv[0]);
        Assert.Equal(Player.redDot.uSize, uv[1].x - uv[0].x, 4);
        PressAndAim(Vector3.zero);
        Vector2[] aimed = Player.redDot.lens.GetComponent<MeshFilter>().mesh.uv;
        Assert.NotEqual(uv[0], aimed[0]);
    }
}

public class WidgetTests : World
{
    /// <summary>
    /// Builds an Image with a red child label, a green shadow on that label, and GUI_Materials on
    /// the Image. The parts are passed out through the out parameters.
    /// </summary>
    static GUI_Materials Grey(out Text text, out Shadow shadow, out Image image)
    {
        GUI_Materials materials = null;
        Text t = null; Shadow s = null; Image i = null;
        Engine.Compose(() =>
        {
            i = Scenes.Add<Image>("Widget", Scenes.Canvas());
            t = Scenes.Label("Label", i.transform);
            t.color = Color.red;
            s = t.gameObject.AddComponent<Shadow>();
            s.effectColor = Color.green;
            materials = i.gameObject.AddComponent<GUI_Materials>();
        });
        text = t; shadow = s; image = i;
        return materials;
    }

    [Fact]
    public void GreyOutSwapsMaterialsAndColoursAndRestoresThem()
    {
        Text text; Shadow shadow; Image image;
        GUI_Materials materials = Grey(out text, out shadow, out image);
        // Greying swaps in the grey material, turns the text white and the shadow half-transparent
        // black. Cancelling restores the default material and the colours the label and shadow had
        // before.
        materials.SetGrayShader();
        Assert.Equal("Cyvotor_ButtonGrayMaterial", image.material.name);
        Assert.Equal(Color.white, text.color);
        Assert.Equal(new Color(0, 0, 0, 0.5f), shadow.effectColor);
        materials.CancelGrayShader();
        Assert.Equal("Cyvotor_ButtonDefulMaterial", image.material.name);
        Assert.Equal(Color.red, text.color);
        Assert.Equal(Color.green, shadow.effectColor);
    }

    [Fact]
    public void SmallWidgetsPickShowAndKeep()
    {
        // The two sprites have different sizes, 40×20 and 10×10, so sizeDelta shows which one
        // GUI_Milight applied.
        Sprite on = new Sprite("On", 40, 20), off = new Sprite("Off", 10, 10);
        GUI_Milight light = null; Test keeper = null;
        Engine.LoadScene(Scenes.MainMenu);
        RandomSprite random = Object.FindObjectsOfType<RandomSprite>()[0];
        Engine.Compose(() =>
        {
            light = Scenes.Add<Image>("Light", Scenes.Canvas()).gameObject.AddComponent<GUI_Milight>();
            light.openSprite = on;
            light.closeSprite = off;
            keeper = Scenes.New("Keeper").AddComponent<Test>();
            keeper.cam = Scenes.New("Camera").AddComponent<Camera>();
            keeper.rect = new Rect(10, 20, 300, 400);
        });
        Engine.Frame();
        // The main menu's RandomSprite shows one of its own sprites after a frame.
        Assert.Contains(random.GetComponent<SpriteRenderer>().sprite, random.sprites);
        light.SetLightOff(false);
        Assert.Same(on, light.GetComponent<Image>().sprite);
        Assert.Equal(new Vector2(40, 20), ((RectTransform)light.transform).sizeDelta);
        light.SetLightOff(true);
        Assert.Equal(new Vector2(10, 10), ((RectTransform)light.transform).sizeDelta);
        // Once the camera's rect is changed, a frame later Test has brought pixelRect back to its
        // rect (10, 20, 300, 400).
        keeper.cam.rect = new Rect(0, 0, 1, 1);
        Engine.Frame();
        Assert.Equal(new Rect(10, 20, 300, 400), keeper.cam.pixelRect, new RectNear());
    }

    [Fact]
    public void ButtonClickSoundPlaysUnlessSoundIsOff()
    {
        Engine.LoadScene("Level");
        Engine.Frame();
        // With soundOff set, a tab button click plays nothing. Cleared, the click plays
        // "Button_Click" once.
        Cyvotor_AudioManager.soundOff = true;
        Click(Scenes.tabs.buttons[1].GetComponent<GUI_Button>());
        Assert.Empty(GameAudio.played);
        Cyvotor_AudioManager.soundOff = false;
        Click(Scenes.tabs.buttons[2].GetComponent<GUI_Button>());
        Assert.Equal(new[] { "Button_Click" }, Played(GameAudio));
    }

    [Fact]
    public void DragPanelScrollsWithinItsLimitsEasesOutAndSnapsBack()
    {
        GUI_DragPanel panel = null;
        Engine.Compose(() =>
        {
            panel = Scenes.New("Panel").AddComponent<GUI_DragPanel>();
            panel.moveContent = Scenes.New("Content", panel.transform).transform;
        });
        // Content may move between -500 and 0. The drag goes from y = 100 to y = 80, 20 downward.
        panel.SetMaxMin(-500, 0);
        PointerEventData data = new PointerEventData(EventSystem.current) { position = new Vector2(0, 100) };
        panel.OnBeginDrag(data);
        Input.MoveMouse(new Vector3(0, 80, 0));
        data.position = new Vector2(0, 80);
        panel.OnDrag(data);
        Assert.True(panel.isMove);
        Engine.Frames(30);
        float moved = panel.moveContent.localPosition.y;
        // After 30 frames the content has moved down but stays within the limits.
        Assert.InRange(moved, -500, -1);
        Engine.Run(3);
        // Three more seconds move it at most down to -500. If it reaches -500, it is no longer
        // moving.
        Assert.InRange(panel.moveContent.localPosition.y, -500, moved);
        Assert.False(panel.moveContent.localPosition.y <= -500 && panel.isMove);

        Transform child = Scenes.New("Child", panel.moveContent).transform;
        child.localPosition = new Vector3(0, -900, 0);
        // CenterOn moves the content straight to 900, so the child at -900 lands on zero. That is
        // past the upper limit of 0, so the next frame puts it back at 0 and stops the movement.
        panel.CenterOn(child);
        Assert.Equal(900, panel.moveContent.localPosition.y);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 0), panel.moveContent.localPosition);
        Assert.False(panel.isMove);
    }
}

class VectorNear : System.Collections.Generic.IEqualityComparer<Vector3>
{
    /// <summary>
    /// Equal means closer than 0.01. Every vector hashes to 0, so Equals alone decides.
    /// </summary>
    public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
    public int GetHashCode(Vector3 v) { return 0; }
}

class RectNear : System.Collections.Generic.IEqualityComparer<Rect>
{
    /// <summary>
    /// Equal means the four absolute differences add up to less than 0.01. As with VectorNear, the
    /// hash is always 0.
    /// </summary>
    public bool Equals(Rect a, Rect b) { return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) + Mathf.Abs(a.width - b.width) + Mathf.Abs(a.height - b.height) < 0.01f; }
    public int GetHashCode(Rect r) { return 0; }
}
