/*
 * Holds process-wide shared instances in static fields; the server is created once by the static
 * constructor and is read-only to other classes, while the viewer, recipe list and logging start
 * null until some caller assigns them.
 */
namespace BriveLio
{
    public static class Modules
    {
        #region Properties

        static Zaltario.BriveLioInterop.Server _server;
        public static Zaltario.BriveLioInterop.Server Server
        {
            get { return _server; }
            private set { _server = value; }
        }

        static SensorViewer _sensorViewer;
        public static SensorViewer SensorViewer
        {
            get { return _sensorViewer; }
            set { _sensorViewer = value; }
        }

        static RecipeList _recipeList;
        public static RecipeList RecipeList
        {
            get { return _recipeList; }
            set { _recipeList = value; }
        }

        static Logging _logging;
        public static Logging Logging
        {
            get { return _logging; }
            set { _logging = value; }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Runs once before any member of Modules is first used, so Server is already set when
        /// read.
        /// </summary>
        static Modules()
        {
            Server = new Zaltario.BriveLioInterop.Server();
        }
        #endregion
    }
}
