/*
 * Holds a staff member's base stats, level and XP. Every public stat is the base value plus a
 * bonus for level, and the modifiers, salary and levelling rule all derive from those values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Worker
{
    public string Name;
    public int XP;
    public const int XP_PER_LEVEL = 1000;
    public const int MAX_LEVEL = 5;

    public Sprite Image;

    public float Speed
    {
        get
        {
            // Each level adds 0.1, so a base of 1 at level 3 gives 1.3.
            return _speed + 0.1f * Level;
        }
    }

    public int Diligence
    {
        get
        {
            return _diligence + Level;
        }
    }

    public int Creativity
    {
        get
        {
            return _creativity + Level;
        }
    }

    public int Wit
    {
        get
        {
            return _wit + Level;
        }
    }

    public float DepthMod
    {
        get
        {
            // Diligence 5 gives a modifier of 1.5. Division by 10f keeps the fractional part.
            return 1 + Diligence / 10f;
        }
    }

    public float ZeitgeistMod
    {
        get
        {
            return 1 + Creativity / 10f;
        }
    }

    public float AppealMod
    {
        get
        {
            return 1 + Wit / 10f;
        }
    }

    public int Salary
    {
        get
        {
            // Level 2 with one speciality gives 2 × 500 + 100 = 1100.
            return (Level * 500) + ( Specialities.Count * 100 );
        }
    }

    public bool CanLevel
    {
        get
        {
            // Levelling needs Level × 1000 XP and a level below 5, so level 2 needs 2000 XP.
            return Level < MAX_LEVEL && XP >= Level * XP_PER_LEVEL;
        }
    }

    public bool IsAssigned
    {
        get
        {
            // Scans every location on each read to see whether one of them holds this worker.
            return Singleton<GameManager>.Instance.AllLocations.Any(location => location.AssignedWorker == this);
        }
    }

    public List<StoryTag> Specialities = new List<StoryTag>();

    public int Level = 1;
    private float _speed = 1;
    private int _diligence = 1;
    private int _creativity = 1;
    private int _wit = 1;

	/// <summary>
	/// The level is set directly here, and the level bonuses are applied only when the stats are
	/// read.
	/// </summary>
	public void Setup(float speed, int diligence, int creativity, int wit, int level)
    {
        _speed = speed;
        _diligence = diligence;
        _creativity = creativity;
        _wit = wit;
        Level = level;
    }

	public void LevelUp()
	{
		if (CanLevel)
		{
			// The cost is taken at the old level: 2500 XP at level 2 leaves 500 XP at level 3.
			XP -= Level * XP_PER_LEVEL;
			Level++;
		}
	}
}
