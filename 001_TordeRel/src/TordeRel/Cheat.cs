namespace TordeRel
{
    public class Cheat
    {
        private static Cheat instance;

        /// <summary>
        /// Created on first use.
        /// </summary>
        public static Cheat Instance { get { return instance ??= new Cheat(); } }

        public bool allowGui;
    }
}
