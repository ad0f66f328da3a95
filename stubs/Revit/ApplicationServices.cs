// Plain stand-in for Autodesk.Revit.ApplicationServices: the session objects and document events the add-in hooks.
using System;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public Application(string versionNumber) { VersionNumber = versionNumber; }
        public string VersionNumber { get; }
    }

    public class ControlledApplication
    {
        public ControlledApplication(Application application) { Application = application; }
        public Application Application { get; }
        public string VersionNumber => Application.VersionNumber;

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;

        /// <summary>The host's side: a document was opened, created or closed; the sender is the Application.</summary>
        public void RaiseDocumentOpened() => DocumentOpened?.Invoke(Application, new DocumentOpenedEventArgs());
        public void RaiseDocumentCreated() => DocumentCreated?.Invoke(Application, new DocumentCreatedEventArgs());
        public void RaiseDocumentClosed() => DocumentClosed?.Invoke(Application, new DocumentClosedEventArgs());
    }
}
