using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DataLayer;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using TimeTrackLogic;
using TimeTrackLogic.Logic;
using track.domain.Enums;
using System.Web;

public partial class EmployeeDetails : BasePageExtended
{ 
}
