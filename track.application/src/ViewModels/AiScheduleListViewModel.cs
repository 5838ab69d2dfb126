using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying AI Schedules in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class AiScheduleListViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The AI Schedule DTO from which we derive the data.
        /// </summary>
        public AiScheduleDto AiSchedule { get; set; }

        /// <summary>
        /// AI Schedule ID (proxied from DTO).
        /// </summary>
        public Guid Id
        {
            // AiSchedule has no default instance, so every proxied accessor throws until the
            // factory or caller assigns the DTO.
            get => AiSchedule.Id;
            set => AiSchedule.Id = value;
        }

        /// <summary>
        /// Employee ID (proxied from DTO).
        /// </summary>
        public Guid IdEmployee
        {
            // This is the key the merger uses to look up employee number, name, photo and
            // department.
            get => AiSchedule.IdEmployee;
            set => AiSchedule.IdEmployee = value;
        }

        /// <summary>
        /// Schedule ID (proxied from DTO).
        /// </summary>
        public Guid IdSchedule
        {
            get => AiSchedule.IdSchedule;
            set => AiSchedule.IdSchedule = value;
        }

        /// <summary>
        /// Date (proxied from DTO).
        /// </summary>
        public DateTime Date
        {
            // Writes go straight into the DTO, so changes here are visible to anyone else holding
            // the same AiScheduleDto.
            get => AiSchedule.Date;
            set => AiSchedule.Date = value;
        }

        /// <summary>
        /// IsManual flag (proxied from DTO).
        /// </summary>
        public bool IsManual
        {
            get => AiSchedule.IsManual;
            set => AiSchedule.IsManual = value;
        }

        /// <summary>
        /// Employee number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Employee name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Employee photo URL.
        /// </summary>
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>
        /// Department name.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;

        #endregion
    }
}
