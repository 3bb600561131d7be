/*
 * Async contract for employee declarations and their media files, with filtered declaration view
 * models, bulk saving, image removal and approval.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IFinanceService
    {
        //Declaration
        Task<List<Declaration>> GetAllDeclaration();
        Task<List<DeclarationMedia>> GetAllDeclarationMedia();
        Task<Declaration> GetDeclarationById(int declarationId);
        Task<List<Declaration>> GetDeclarationByEmployeeId(int employeeId);
        Task<DeclarationMedia> GetDeclarationMediaById(int id);
        Task<List<DeclarationMedia>> GetDeclarationMediaByDeclarationId(int declarationId);
        Task<SingleCommandResponse> AddDeclaration(Declaration declaration);
        Task<SingleCommandResponse> SaveDeclaration(Declaration declaration);
        /// <summary>
        /// Removal goes by int id, for declarations and their media alike.
        /// </summary>
        Task<SingleCommandResponse> DeleteDeclaration(int declarationId);
        Task<SingleCommandResponse> AddDeclarationMedia(DeclarationMedia declarationMedia);
        Task<SingleCommandResponse> SaveDeclarationMedia(DeclarationMedia declarationMedia);
        Task<SingleCommandResponse> DeleteDeclarationMedia(int declarationMediaId);
        /// <summary>
        /// Takes the document as bytes with its name and content type, plus ids and a year.
        /// </summary>
        Task<SingleCommandResponse> UploadFiles(byte[] Document, string fileName, string contentType, int id,int declarationId, int year);
        Task<FinanceViewModel> FinanceDeclaration(FiltersModel filters, int userId);
        /// <summary>
        /// This overload saves a list for one user. Every flag defaults to false, so
        /// SaveDeclaration(list, userId) sets none of them.
        /// </summary>
        Task<SingleCommandResponse> SaveDeclaration(List<Declaration> Declaration,int userId, bool isManagerView = false,bool approval = false,bool isSubmitValue = false, bool isSubmitActual = false,bool isSave = false);
        Task<FinanceViewModel> AllDeclaration(FiltersModel filters, int userId);
        /// <summary>
        /// Takes a year and a user id rather than filters.
        /// </summary>
        Task<FinanceViewModel> EmployeeDeclaration(int Year,int userId);

        /// <summary>
        /// DeleteImage and ApproveDeclaration report a ModelStateResponse, not a
        /// SingleCommandResponse.
        /// </summary>
        Task<ModelStateResponse> DeleteImage(int mediaId);

        /// <summary>
        /// Omitting remark passes null.
        /// </summary>
        Task<ModelStateResponse> ApproveDeclaration(bool approval, int decId, int loginId,string remark = null);


    }
}
