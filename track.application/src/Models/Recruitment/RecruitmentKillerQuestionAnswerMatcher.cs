/*
 * Compares a killer question's expected answer with the candidate's answer, ignoring surrounding
 * whitespace and letter case.
 */
using System;

namespace track.application.Models.Recruitment;

public static class RecruitmentKillerQuestionAnswerMatcher
{
    public static bool? ComputeIsMatch(string expectedAnswer, string actualAnswer)
    {
        var expected = expectedAnswer?.Trim();
        var actual = actualAnswer?.Trim();
        // A null or blank value on either side yields null, meaning no verdict, rather than false;
        // e.g. expected " Yes " and actual "yes" give true.
        if (string.IsNullOrEmpty(expected) || string.IsNullOrEmpty(actual))
        {
            return null;
        }
        return string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase);
    }
}
