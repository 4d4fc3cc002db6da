/*
 * Holds hue, saturation, brightness and alpha in the 0–1 range, with hue as a fraction of a full
 * turn, and converts them to and from Unity Color. FromColor and ToColor map hue
 * piecewise-linearly over six 60° sectors. Lerp blends in HSB space and takes hue the short way
 * round. ChangeHSB shifts hue and scales saturation and brightness of a Color by converting it to
 * HSB and back.
 */
using System;
using UnityEngine;

[Serializable]
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor (float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor (float h, float s, float b)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = 1f;
	}

	public HSBColor (Color col)
	{
		HSBColor converted = FromColor (col);
		h = converted.h;
		s = converted.s;
		b = converted.b;
		a = converted.a;
	}

	public static HSBColor FromColor (Color color)
	{
		HSBColor result = new HSBColor (0f, 0f, 0f, color.a);

		float red = color.r;
		float green = color.g;
		float blue = color.b;

		float maxChannel = Mathf.Max (red, Mathf.Max (green, blue));
		// Black returns zero hue, saturation and brightness, but keeps alpha.
		if (maxChannel <= 0f) {
			return result;
		}

		float minChannel = Mathf.Min (red, Mathf.Min (green, blue));
		float range = maxChannel - minChannel;

		// Orange (1, 0.5, 0) takes the red-max branch, giving 0.5 × 60 = 30°, so h is 0.083, s is
		// 1 and b is 1. Grey leaves the hue at 0.
		if (maxChannel > minChannel) {
			if (green == maxChannel) {
				result.h = (blue - red) / range * 60f + 120f;
			} else if (blue == maxChannel) {
				result.h = (red - green) / range * 60f + 240f;
			} else if (blue > green) {
				result.h = (green - blue) / range * 60f + 360f;
			} else {
				result.h = (green - blue) / range * 60f;
			}
			if (result.h < 0f) {
				result.h = result.h + 360f;
			}
		} else {
			result.h = 0f;
		}

		result.h *= 1f / 360f;
		result.s = range / maxChannel * 1f;
		result.b = maxChannel;

		return result;
	}

	public static Color ToColor (HSBColor hsbColor)
	{
		float red = hsbColor.b;
		float green = hsbColor.b;
		float blue = hsbColor.b;

		// Zero saturation gives a grey of brightness b. Otherwise, 30° with b 1 and s 1 gives red
		// 1, green 0.5 and blue 0.
		if (hsbColor.s != 0f) {
			float maxChannel = hsbColor.b;
			float range = hsbColor.b * hsbColor.s;
			float minChannel = hsbColor.b - range;
			float hue = hsbColor.h * 360f;

			if (hue < 60f) {
				red = maxChannel;
				green = hue * range / 60f + minChannel;
				blue = minChannel;
			} else if (hue < 120f) {
				red = -(hue - 120f) * range / 60f + minChannel;
				green = maxChannel;
				blue = minChannel;
			} else if (hue < 180f) {
				red = minChannel;
				green = maxChannel;
				blue = (hue - 120f) * range / 60f + minChannel;
			} else if (hue < 240f) {
				red = minChannel;
				green = -(hue - 240f) * range / 60f + minChannel;
				blue = maxChannel;
			} else if (hue < 300f) {
				red = (hue - 240f) * range / 60f + minChannel;
				green = minChannel;
				blue = maxChannel;
			} else if (hue <= 360f) {
				red = maxChannel;
				green = minChannel;
				blue = -(hue - 360f) * range / 60f + minChannel;
			} else {
				red = 0f;
				green = 0f;
				blue = 0f;
			}
		}

		return new Color (Mathf.Clamp01 (red), Mathf.Clamp01 (green), Mathf.Clamp01 (blue), hsbColor.a);
	}

	public Color ToColor ()
	{
		return ToColor (this);
	}

	public override string ToString ()
	{
		return "H:" + h + " S:" + s + " B:" + b;
	}

	public static HSBColor Lerp (HSBColor a, HSBColor b, float t)
	{
		float hue;
		float saturation;

		// When one end is black, or unsaturated below, the other end's hue is used, so fading to
		// black or to grey doesn't sweep through other hues.
		if (a.b == 0f) {
			hue = b.h;
			saturation = b.s;
		} else if (b.b == 0f) {
			hue = a.h;
			saturation = a.s;
		} else {
			if (a.s == 0f) {
				hue = b.h;
			} else if (b.s == 0f) {
				hue = a.h;
			} else {
				// LerpAngle goes the short way, so 350° to 10° at t = 0.5 gives 360°, that is hue
				// 1.0, which ToColor shows as red.
				float angle = Mathf.LerpAngle (a.h * 360f, b.h * 360f, t);
				while (angle < 0f) {
					angle += 360f;
				}
				while (angle > 360f) {
					angle -= 360f;
				}
				hue = angle / 360f;
			}
			saturation = Mathf.Lerp (a.s, b.s, t);
		}

		return new HSBColor (hue, saturation, Mathf.Lerp (a.b, b.b, t), Mathf.Lerp (a.a, b.a, t));
	}

	public static Color ChangeHSB (Color color, float hue = 0f, float saturation = 1f, float brightness = 1f)
	{
		HSBColor hsb = new HSBColor (color);
		if (hue != 0f) {
			// The added hue wraps, so 0.9 + 0.2 becomes 0.1.
			hsb.h = (hsb.h + hue) % 1f;
		}
		hsb.s *= saturation;
		hsb.b *= brightness;
		return hsb.ToColor ();
	}
}
