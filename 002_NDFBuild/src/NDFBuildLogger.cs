/*
 * Turns MSBuild build events into NDFBuildEventArgs and republishes them through one
 * BuildMessageReceieved event. MSBuild calls Initialize when the logger is registered, and it
 * attaches one handler per event kind. Each handler formats a message, marks it as an error, a
 * warning or a plain message, and raises the event. Errors and warnings also carry file, line,
 * column and project, while the other kinds carry only text.
 */
using System;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using System.IO;

namespace NDF.Build
{
    public class NDFBuildLogger : Logger
    {
        /// <summary>
        /// Every handler raises this event directly, so a subscriber must be attached before a
        /// build starts; NDFBuilder.SetProjectLogger attaches one before it registers the logger.
        /// </summary>
        public event EventHandler BuildMessageReceieved;

        public override void Initialize(IEventSource eventSource)
        {
            eventSource.ProjectStarted += new ProjectStartedEventHandler(eventSource_ProjectStarted);
            eventSource.ProjectFinished += new ProjectFinishedEventHandler(eventSource_ProjectFinished);
            eventSource.MessageRaised += new BuildMessageEventHandler(eventSource_MessageRaised);
            eventSource.BuildStarted += new BuildStartedEventHandler(eventSource_BuildStarted);
            eventSource.BuildFinished += new BuildFinishedEventHandler(eventSource_BuildFinished);
            eventSource.WarningRaised += new BuildWarningEventHandler(eventSource_WarningRaised);
            eventSource.ErrorRaised += new BuildErrorEventHandler(eventSource_ErrorRaised);
        }
        private void eventSource_ErrorRaised(object sender, BuildErrorEventArgs e)
        {
            // Uses the usual compiler message shape, for example "Page.cs(12,5): error CS1002: ;
            // expected". Project and File keep only the file names, while Message keeps the path
            // as MSBuild reported it.
            string message = string.Format("{0}({1},{2}): error {3}: {4}", e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message);
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = message, Column = e.ColumnNumber, Line = e.LineNumber, Project = Path.GetFileName(e.ProjectFile), File = Path.GetFileName(e.File), NdfBuildMessageType = NDFBuildMessageType.Error, Description = e.Message });
        }
        private void eventSource_WarningRaised(object sender, BuildWarningEventArgs e)
        {
            string message = string.Format("{0}({1},{2}): warning {3}: {4}", e.File, e.LineNumber, e.ColumnNumber, e.Code, e.Message);
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = message, Column = e.ColumnNumber, Line = e.LineNumber, Project = Path.GetFileName(e.ProjectFile), File = Path.GetFileName(e.File), NdfBuildMessageType = NDFBuildMessageType.Warning, Description = e.Message });
        }
        private void eventSource_BuildFinished(object sender, BuildFinishedEventArgs e)
        {
            // Appends the event time in dd.MM.yyyy HH:mm:ss form after MSBuild's own text.
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = string.Format("{0} {1}", e.Message, e.Timestamp.ToString("dd.MM.yyyy HH:mm:ss")), NdfBuildMessageType = NDFBuildMessageType.Message });
        }
        private void eventSource_BuildStarted(object sender, BuildStartedEventArgs e)
        {
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = string.Format("{0} {1}", e.Message, e.Timestamp.ToString("dd.MM.yyyy HH:mm:ss")), NdfBuildMessageType = NDFBuildMessageType.Message });
        }
        private void eventSource_MessageRaised(object sender, BuildMessageEventArgs e)
        {
            // BuildMessageEventArgs adds Importance to BuildEventArgs
            if ((e.Importance) != MessageImportance.Low)
            {
                // Low-importance messages are dropped, so only normal and high importance text
                // reaches subscribers.
                this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = e.Message, NdfBuildMessageType = NDFBuildMessageType.Message });
            }
        }
        private void eventSource_ProjectStarted(object sender, ProjectStartedEventArgs e)
        {
            // Project start and finish pass on only MSBuild's own message text, without location
            // or time.
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = e.Message, NdfBuildMessageType = NDFBuildMessageType.Message });
        }
        private void eventSource_ProjectFinished(object sender, ProjectFinishedEventArgs e)
        {
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = e.Message, NdfBuildMessageType = NDFBuildMessageType.Message });
        }
        private void eventSource_TargetStarted(object sender, TargetStartedEventArgs e)
        {
            this.BuildMessageReceieved(sender, new NDFBuildEventArgs { Message = e.Message, NdfBuildMessageType = NDFBuildMessageType.Message });
        }
    }
}
