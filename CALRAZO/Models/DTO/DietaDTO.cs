/*
 * Plain class with no Dapper.Contrib attributes: a dieta text, a refeicoes count and four
 * decimals.
 */
namespace CALRAZO.Models.DTO
{
    public class DietaDTO
    {
        public string dieta { get; set; }
        public long refeicoes { get; set; }
        public decimal carboidrato { get; set; }
        public decimal proteina { get; set; }
        public decimal gordura { get; set; }
        public decimal kacls { get; set; }
    }
}
