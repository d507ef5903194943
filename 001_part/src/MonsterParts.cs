using System;
using UnityEngine;

/// <summary>
/// Eyelid angles (x upper angle, y lower angle, z upper slope, w lower slope) and whether each lid
/// follows the eyeball.
/// </summary>
[Serializable]
public class EyeState
{
	public Vector4 eyelidRots;
	public bool upperFollow;
	public bool lowerFollow;

	public EyeState(Vector4 eyelidRots, bool upperFollow, bool lowerFollow)
	{
		this.eyelidRots = eyelidRots;
		this.upperFollow = upperFollow;
		this.lowerFollow = lowerFollow;
	}
}

/// <summary>
/// The default state of the eye on one side ("eyeSide" matches Eye.eyeSide).
/// </summary>
[Serializable]
public class EyesDef
{
	public string eyeSide;
	public EyeState eyeState;
}

/// <summary>
/// Which of the four upper teeth, four lower teeth and the pair of fangs a monster shows.
/// </summary>
[Serializable]
public class TeethState
{
	public bool upper_1;
	public bool upper_2;
	public bool upper_3;
	public bool upper_4;
	public bool lower_1;
	public bool lower_2;
	public bool lower_3;
	public bool lower_4;
	public bool fangs;
}

[Serializable]
public class BugColors
{
}

[Serializable]
public class BugSpecials
{
}

[Serializable]
public class BugsReward
{
}

[Serializable]
public class BugSpecialsReward
{
}
