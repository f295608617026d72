using System;

/// <summary>
/// Languages the texts are kept in.
/// </summary>
public enum Language
{
	en,
	cn,
	de
}
