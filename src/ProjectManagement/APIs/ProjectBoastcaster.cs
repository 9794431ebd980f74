/*
 * Binds ProjectViewModel to ProjectHub through the generic BoastcasterBase, exposing it as an
 * IBoastcaster<ProjectViewModel>.
 */
using GALREVAN.ProjectManagement.Models;
using GALREVAN.Framework.SignalRUtils;
using Microsoft.AspNetCore.SignalR;

namespace GALREVAN.ProjectManagement.APIs;

public class ProjectBoastcaster : BoastcasterBase<ProjectViewModel, ProjectHub>, IBoastcaster<ProjectViewModel>
{
    /// <summary>
    /// Both injected services and the "project" string go straight to the base constructor, with no
    /// logic of its own.
    /// </summary>
    public ProjectBoastcaster(IHubContext<ProjectHub> projectHubContext, IUserConnectionManager userConnectionManager) : base("project", projectHubContext, userConnectionManager) { }
}
