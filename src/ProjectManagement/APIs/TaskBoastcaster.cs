/*
 * Binds TaskViewModel to TaskHub through the generic BoastcasterBase, exposing it as an
 * IBoastcaster<TaskViewModel>.
 */
using GALREVAN.ProjectManagement.Models;
using GALREVAN.Framework.SignalRUtils;
using Microsoft.AspNetCore.SignalR;

namespace GALREVAN.ProjectManagement.APIs;

public class TaskBoastcaster : BoastcasterBase<TaskViewModel, TaskHub>, IBoastcaster<TaskViewModel>
{
    /// <summary>
    /// The task hub context, connection manager and "project" string pass unchanged to the base
    /// constructor.
    /// </summary>
    public TaskBoastcaster(IHubContext<TaskHub> taskHubContext, IUserConnectionManager userConnectionManager) : base("project", taskHubContext, userConnectionManager) { }
}
