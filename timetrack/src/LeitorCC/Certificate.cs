/*
 * Holds one card certificate's label, validity text, key algorithm and raw data as strings.
 */
namespace LeitorCC
{
    public class Certificate
    {
        public string Label { get; set; }
        public string ExpirationDateString { get; set; }
        public string KeyAlgorithm { get; set; }
        public string PublicKey { get; set; }
    }
}
