/*
 * Maps a raw score to a star percentage: 16 or less gives 0, up to 49 gives 50, up to 82 gives 75,
 * and 83 or more gives 100.
 */
using EduUtils.Interface;
using UnityEngine;

public class FiseScoreGetter : IStarsScoreGeter
{
    public int GetScore(int originalScore)
    {
        if (originalScore <= 16f)
        {
            return 0;
        }
        else if (originalScore > 16f && originalScore < 50f)
        {
            return 50;
        }
        else if (originalScore >= 50f && originalScore < 83)
        {
            return 75;
        }
        else if (originalScore >= 83f)
        {
            return 100;
        }
        return 100;
    }
}
