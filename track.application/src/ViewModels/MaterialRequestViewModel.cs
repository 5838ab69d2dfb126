using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying material requests in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class MaterialRequestViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The material request DTO from which we derive the data.
        /// </summary>
        public MaterialRequestDto MaterialRequest { get; set; }

        /// <summary>
        /// MaterialRequest starts null; every proxy here throws until the factory or caller assigns
        /// the DTO.
        /// </summary>
        public Guid IdEmployee
        {
            get => MaterialRequest.IdEmployees;
            set => MaterialRequest.IdEmployees = value;
        }

        public Guid IdMaterialRequest
        {
            get => MaterialRequest.IdMaterialRequest;
            set => MaterialRequest.IdMaterialRequest = value;
        }

        /// <summary>
        /// Nullable, so a request need not reference an option.
        /// </summary>
        public Guid? IdMaterialRequestOptions
        {
            get => MaterialRequest.IdMaterialRequestOptions;
            set => MaterialRequest.IdMaterialRequestOptions = value;
        }

        public int Status
        {
            get => MaterialRequest.Status;
            set => MaterialRequest.Status = value;
        }

        public string Description
        {
            get => MaterialRequest.Description;
            set => MaterialRequest.Description = value;
        }

        public string Size
        {
            get => MaterialRequest.Size;
            set => MaterialRequest.Size = value;
        }

        public string Quantity
        {
            get => MaterialRequest.Quantity;
            set => MaterialRequest.Quantity = value;
        }

        /// <summary>
        /// Nullable in the DTO, so a missing creation time is passed through as null.
        /// </summary>
        public DateTime? CreatedAt
        {
            get => MaterialRequest.CreatedAt;
            set => MaterialRequest.CreatedAt = value;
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
