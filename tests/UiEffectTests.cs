/*
 * Each effect is built on a Text by Effect, then given a hand-made vertex list through
 * ModifyVertices directly. AssertPasses checks the shadow passes; At samples a Gradient at a
 * chosen height. The AttributeBar test drives SetValue and reads bar sizes and colours. The last
 * tests drive controls through Pointer and read the colours and states that follow them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The outline and gradient vertex effects, the attribute bars, and the small UI behaviours.
public class UiEffectTests
{
    /// <summary>A quad's four vertices as the UI system hands them over: bottom-left, top-left, top-right, bottom-right.</summary>
    static List<UIVertex> Quad(params byte[] alphas)
    {
        Vector3[] at = { new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0) };
        // With no alphas, every vertex gets alpha 255; when given, four values are needed, one per
        // corner.
        return at.Select((p, i) => new UIVertex { position = p, color = new Color32(255, 255, 255, alphas.Length > 0 ? alphas[i] : (byte)255) }).ToList();
    }

    static T Effect<T>(string name) where T : Component
    {
        T effect = null;
        Stage.Build(() =>
        {
            GameObject go = Stage.Obj(name, null, typeof(RectTransform));
            go.AddComponent<Text>();
            effect = go.AddComponent<T>();
        });
        // One frame lets the new components start before ModifyVertices is called by hand.
        Engine.Frame();
        return effect;
    }

    /// <summary>Each pass p turns the vertices of the pass before into shadows moved by offsets[p]; the originals end last.</summary>
    static void AssertPasses(List<UIVertex> verts, Vector2[] offsets, Color32 color, byte[] alphas)
    {
        List<UIVertex> quad = Quad(alphas);
        // Four vertices per pass plus four originals: eight offsets give 36.
        Assert.Equal(4 * (offsets.Length + 1), verts.Count);
        for (int p = 0; p < offsets.Length; p++)
            for (int k = 0; k < 4; k++)
            {
                UIVertex v = verts[4 * p + k];
                Stage.Near(quad[k].position + (Vector3)offsets[p], v.position, 0.001f);
                // The shadow alpha scales the effect alpha by the vertex alpha: 200 * 102 / 255 =
                // 80 in integer maths, and a 0 vertex stays 0.
                Assert.Equal(new Color32(color.r, color.g, color.b, (byte)(color.a * alphas[k] / 255)), v.color);
            }
        // The original quad follows the shadows unchanged.
        Assert.Equal(quad, verts.Skip(4 * offsets.Length));
    }

    [Fact]
    public void OutlinesAddTheirShadowPassesBeneathTheOriginals()
    {
        // A full, a partial and a zero alpha test the scaling at each corner.
        byte[] alphas = { 255, 255, 102, 0 };
        Color32 shade = new Color32(10, 20, 30, 200);

        NicerOutline nicer = Effect<NicerOutline>("Title");
        nicer.effectColor = shade;
        nicer.effectDistance = new Vector2(2, -3);
        List<UIVertex> verts = Quad(alphas);
        nicer.ModifyVertices(verts);
        // NicerOutline's eight passes are the four diagonals of the distance, then the two x and
        // two y offsets alone.
        float x = 2, y = -3;
        AssertPasses(verts, new[] { new Vector2(x, y), new Vector2(x, -y), new Vector2(-x, y), new Vector2(-x, -y),
            new Vector2(x, 0), new Vector2(-x, 0), new Vector2(0, y), new Vector2(0, -y) }, shade, alphas);

        // Best fit drew the text at 15 of its largest 31: the offsets scale by 15 / 30.
        BestFitOutline bestFit = Effect<BestFitOutline>("Price");
        Text text = bestFit.GetComponent<Text>();
        text.text = "AAAA";
        text.resizeTextForBestFit = true;
        text.resizeTextMaxSize = 31;
        text.fontSize = 15;
        bestFit.effectColor = shade;
        bestFit.effectDistance = new Vector2(4, -4);
        verts = Quad(alphas);
        bestFit.ModifyVertices(verts);
        // Only the four diagonal passes, each 4 * 15 / 30 = 2.
        AssertPasses(verts, new[] { new Vector2(2, -2), new Vector2(2, 2), new Vector2(-2, -2), new Vector2(-2, 2) }, shade, alphas);
    }

    /// <summary>
    /// Adds a fifth vertex at height y inside the quad's 0 to 10 span and returns its colour after
    /// the gradient: 10 reads the top colour and 0 the bottom.
    /// </summary>
    static Color32 At(Gradient g, float y)
    {
        List<UIVertex> verts = Quad();
        verts.Add(new UIVertex { position = new Vector3(5, y, 0), color = new Color32(255, 255, 255, 255) });
        g.ModifyVertices(verts);
        return verts[4].color;
    }

    [Fact]
    public void AttributeBarSizesAndColoursItsBars()
    {
        AttributeBar speed = null;
        Stage.Build(() =>
        {
            speed = Stage.Obj("Speed", null, typeof(RectTransform)).AddComponent<AttributeBar>();
            GameObject bar = Stage.Obj("Bar", speed.transform, typeof(RectTransform), typeof(Image));
            GameObject bar2 = Stage.Obj("Bar2", speed.transform, typeof(RectTransform), typeof(Image));
            speed.bar = (RectTransform)bar.transform;
            speed.bar2 = (RectTransform)bar2.transform;
            speed.effect = bar.AddComponent<Gradient>();
            speed.effect2 = bar2.AddComponent<Gradient>();
        });
        Engine.Frame();

        // SetValue(50) is expected to give a bar width of 69.5, that is 1.39 per unit. The same
        // rate gives 55.6 for 40 and 97.3 for 70 below.
        speed.SetValue(50);
        // 0.6 s gives the resize time to finish before the sizes are read.
        Engine.Run(0.6f);
        Stage.Near(new Vector3(69.5f, 13), speed.bar.sizeDelta);
        Stage.Near(new Vector3(0, 13), speed.bar2.sizeDelta);
        // Blue at the top, a lighter cyan at the bottom.
        Assert.Equal(new Color32(9, 96, 234, 255), At(speed.effect, 10));
        Assert.Equal(new Color32(18, 215, 239, 255), At(speed.effect, 0));

        speed.SetValue(40, 70, 1);   // gain: bar keeps the old value, bar2 shows the new one in green
        Engine.Run(0.6f);
        Stage.Near(new Vector3(55.6f, 13), speed.bar.sizeDelta);
        Stage.Near(new Vector3(97.3f, 13), speed.bar2.sizeDelta);
        Assert.Equal(new Color32(53, 255, 0, 255), At(speed.effect2, 10));

        speed.SetValue(70, 40, 1);   // loss: bar shrinks to the new value, bar2 keeps the old one in red
        Engine.Run(0.6f);
        // The widths match the gain case; only bar2's colour tells a loss from a gain.
        Stage.Near(new Vector3(55.6f, 13), speed.bar.sizeDelta);
        Stage.Near(new Vector3(97.3f, 13), speed.bar2.sizeDelta);
        Assert.Equal(new Color32(234, 9, 9, 255), At(speed.effect2, 10));
    }

    [Fact]
    public void ButtonColorToChildTintsEveryChildRendererOnPress()
    {
        ButtonColorToChild button = null;
        Stage.Build(() =>
        {
            button = Stage.Obj("Pedal", null, typeof(RectTransform), typeof(Image)).AddComponent<ButtonColorToChild>();
            foreach (string part in new[] { "Left", "Right" })
                Stage.Obj(part, button.transform).AddComponent<MeshRenderer>().sharedMaterial = new Material("Pedal") { color = Color.white };
        });
        Engine.Frame();
        // The pressed tint is read from the button's own colour block, so the test does not depend
        // on its value.
        Color pressed = button.colors.pressedColor;

        Assert.True(Pointer.Press(button.gameObject));
        Engine.Run(0.2f);
        Assert.All(button.GetComponentsInChildren<Renderer>(), r => Assert.Equal(pressed, r.material.color));

        Pointer.Release(button.gameObject);
        Engine.Run(0.2f);
        Assert.All(button.GetComponentsInChildren<Renderer>(), r => Assert.Equal(button.colors.normalColor, r.material.color));

        // A child added later is tinted from the next press on.
        Stage.Obj("Late", button.transform).AddComponent<MeshRenderer>().sharedMaterial = new Material("Pedal") { color = Color.red };
        Pointer.Press(button.gameObject);
        Engine.Run(0.2f);
        // Left, Right and Late must all carry the pressed tint.
        Assert.Equal(3, button.GetComponentsInChildren<Renderer>().Count(r => r.material.color == pressed));
    }

    [Fact]
    public void ColorFollowToggleExAndButtonSoundFollowTheirControls()
    {
        Button go = null;
        Image glow = null, musicOff = null, soundOff = null;
        Toggle music = null, sound = null;
        ButtonSound click = null;
        Stage.Build(() =>
        {
            go = Stage.Obj("Go", null, typeof(RectTransform), typeof(Image)).AddComponent<Button>();
            glow = Stage.Obj("Glow", null, typeof(RectTransform)).AddComponent<Image>();
            glow.gameObject.AddComponent<ColorFollow>().target = go;
            foreach (bool on in new[] { true, false })
            {
                Toggle t = Stage.Obj(on ? "Music" : "Sound", null, typeof(RectTransform), typeof(Image)).AddComponent<Toggle>();
                // Music starts on and sound off; a toggle's Off image is expected shown only while
                // the toggle is off.
                t.isOn = on;
                Image off = Stage.Obj("Off", t.transform, typeof(RectTransform)).AddComponent<Image>();
                t.gameObject.AddComponent<ToggleEx>().off = off;
                if (on) { music = t; musicOff = off; } else { sound = t; soundOff = off; }
            }
            click = Stage.Obj("Click", null, typeof(RectTransform), typeof(Image), typeof(Button)).AddComponent<ButtonSound>();
        });
        Engine.Frame();

        Pointer.Press(go.gameObject);
        Engine.Frame();
        Assert.Equal(go.colors.pressedColor, glow.color);
        Pointer.Release(go.gameObject);
        Engine.Frame();
        // After release, the glow follows the button back to white.
        Assert.Equal(Color.white, glow.color);

        Assert.False(musicOff.enabled);
        Assert.True(soundOff.enabled);
        Pointer.Click(music.gameObject);
        Pointer.Click(sound.gameObject);
        Assert.True(musicOff.enabled);
        Assert.False(soundOff.enabled);

        // With the shared sound switch off, a click must leave the AudioSource silent; turned back
        // on, the next click plays it.
        LANVOZASound.Single().isSoundOn = false;
        Pointer.Click(click.gameObject);
        Assert.False(click.GetComponent<AudioSource>().isPlaying);
        LANVOZASound.Single().isSoundOn = true;
        Pointer.Click(click.gameObject);
        Assert.True(click.GetComponent<AudioSource>().isPlaying);
    }
}
