namespace track.application.Dtos.Enums.MovementGenerationStatus
{
    /// <summary>Approval filter values of generated movements, vacations and absences.</summary>
    public static class MovementGenerationStatus
    {
        public const int ToApprove = 0;
    }
}
