namespace track.infrastructure.data.BaseDatos
{
    /// <summary>
    /// Where an HTML block of a survey layout is shown (PerformanceSurveySurveyHtml.section), in
    /// layout order.
    /// </summary>
    public enum SurveyHtmlSection
    {
        Header = 0,
        Page = 1,
        Footer = 2
    }
}
