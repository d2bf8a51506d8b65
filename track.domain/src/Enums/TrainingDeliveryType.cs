namespace track.domain.Enums
{
    public enum TrainingDeliveryType
    {
        InPerson,
        Remote,
        Hybrid,
        WebEvent
    }
}
