using System.Windows.Controls;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Contract for checkbox-driven payment views: refresh a checkbox, then read the selected
    /// payment mode and pay model.
    /// </summary>
    interface updateChecked
    {
        /**
         * fonction de mise à jour des checkboxes
         */
        public void update(CheckBox check);


        /**
         * fonction de mise a jour des models utilisés par les checkboxes
         */
        public ManiereDePayerModel getSelectedModePayement();
        public PayModel modelPay();
    }
}
