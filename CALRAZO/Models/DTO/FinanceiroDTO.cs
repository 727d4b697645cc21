/*
 * Plain class of three decimals, and nothing here derives valorSaldo from the other two.
 */
namespace CALRAZO.Models.DTO
{
    public class FinanceiroDTO
    {
        public decimal valorDevido { get; set; }
        public decimal valorPago { get; set; }
        public decimal valorSaldo { get; set; }
    }
}
