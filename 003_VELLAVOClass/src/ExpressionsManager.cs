/*
 * Passes a FieldItem to one of four expression handlers, chosen by its Expressions option. Each
 * handler is created once per manager and reused for every item. An option that matches no case,
 * such as eoNull, leaves the item untouched.
 */
namespace VELLAVO.Class
{
    public class ExpressionsManager  
    {
        //解析表达式后使用
        private ExpressionsDecrease Decrease = new ExpressionsDecrease();
        private ExpressionsExcept Except = new ExpressionsExcept();
        private ExpressionsPlus Plus = new ExpressionsPlus();
        private ExpressionsRide Ride = new ExpressionsRide();
        public void Execute(FieldItem e)
        {
            switch(e.Expressions)
            {
                case ExpressionsOption.eoExpressionsDecrease: 
                    Decrease.Execute(e); 
                    break;
                case ExpressionsOption.eoExpressionsExcept: 
                    Except.Execute(e); 
                    break;
                case ExpressionsOption.eoExpressionsPlus : 
                    Plus.Execute(e);  
                    break;
                case ExpressionsOption.eoExpressionsRide : 
                    Ride.Execute(e);  
                    break;


            }
        }
    }
}
