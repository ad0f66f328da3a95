namespace Revit.ObleVex.Models.Errores
{
    /// <summary>
    /// Api Error model class 
    /// </summary>
    internal class ErrorCode
    {
        /// <summary>
        /// Error Code value
        /// </summary>
        public int Code { get; private set; }
        /// <summary>
        /// Error Title 
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Error description 
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Error internal description
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// InternalDescription defaults to an empty string and stays settable afterwards, while
        /// code, title and description are fixed at construction.
        /// </summary>
        public ErrorCode(string title, string description, int code, string internalDescription = "")
        {
            Code = code;
            Title = title;
            Description = description;
            InternalDescription = internalDescription;
        }
    }
}
