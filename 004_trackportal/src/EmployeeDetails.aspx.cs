using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DataLayer;
using System.DirectoryServices.AccountManagement;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Requests;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using time.track.logic.time.track.logic.Classes;
using TimeTrackLogic;
using TimeTrackLogic.Logic;
using track.domain.Enums;
using track.domain.Config;
using DevExpress.XtraRichEdit.Model;
using System.Web;

public partial class EmployeeDetails : BasePageExtended
{ 
}
