/*
 * Pairs an integer key with a string value for a security question.
 */
namespace QUABETO.Beneficiary.Model
{
    public class SecuirtyQuestion
    {
        public int Key { get; set; }
        public string Value { get; set; }
    }
}
