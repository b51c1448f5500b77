namespace SingletonEx
{
    /// <summary>
    /// Gives one shared instance of each type for the life of the process, made on first use.
    /// </summary>
    public static class Singleton
    {
        public static T Instance<T>() where T : new()
        {
            return Holder<T>.Value;
        }

        /// <summary>
        /// The runtime builds the type's static field once, thread-safe, when it is first read.
        /// </summary>
        private static class Holder<T> where T : new()
        {
            public static readonly T Value = new T();

            static Holder()
            {
            }
        }
    }
}
