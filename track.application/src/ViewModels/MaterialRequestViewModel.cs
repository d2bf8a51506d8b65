/*
 * Presents a MaterialRequestDto as a grid row. Every request field, including the employee id, is
 * a pass-through property that reads and writes MaterialRequest, so that DTO must be assigned
 * before any of them is touched, or a NullReferenceException follows. The employee number, name,
 * photo, department and request type name are stored only on the view model and keep their
 * defaults until something assigns them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class MaterialRequestViewModel : IHasEmployeeDisplayInfo
    {
        public MaterialRequestDto MaterialRequest { get; set; }
        public Guid IdEmployee { get => MaterialRequest.IdEmployees; set => MaterialRequest.IdEmployees = value; }
        /// <summary>
        /// [Key] marks the request id as the row identity for consumers that read DataAnnotations.
        /// </summary>
        [Key]
        public Guid IdMaterialRequest { get => MaterialRequest.IdMaterialRequest; set => MaterialRequest.IdMaterialRequest = value; }
        public Guid? IdMaterialRequestOptions { get => MaterialRequest.IdMaterialRequestOptions; set => MaterialRequest.IdMaterialRequestOptions = value; }
        public int Status { get => MaterialRequest.Status; set => MaterialRequest.Status = value; }
        public string Description { get => MaterialRequest.Description; set => MaterialRequest.Description = value; }
        public string Size { get => MaterialRequest.Size; set => MaterialRequest.Size = value; }
        public string Quantity { get => MaterialRequest.Quantity; set => MaterialRequest.Quantity = value; }
        public DateTime? CreatedAt { get => MaterialRequest.CreatedAt; set => MaterialRequest.CreatedAt = value; }

        // Campos adicionais
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string MaterialRequestTypeName { get; set; } = string.Empty;
    }
}
