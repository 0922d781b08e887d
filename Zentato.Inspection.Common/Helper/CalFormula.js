// The formula script of FanyiHelper.GetWebScadaDevSpotValue (Zentato.Inspection.Common), run in Node.js through INodeServices.
// In: the raw values of a device's SCADA points (text or null) and the JSON text of, per point, its CalFormula list
// [{Name, Value: [...]}].
// Out: per point {value, changecolour, minchangecolour, alarmlight}. A formula whose Name is none of the display rules
// (noformula, changecolour, minchangecolour, alarmlight) is a calculation: each of its Value entries is an expression in x,
// the current value, applied in turn. changecolour / minchangecolour [min, max] are true when the value lies outside the
// range (an empty bound is open); alarmlight [limit] is true when the value reaches the limit.
var rules = ['noformula', 'changecolour', 'minchangecolour', 'alarmlight'];

function bound(text) {
    return text === null || text === undefined || String(text).trim() === '' ? null : Number(text);
}

module.exports = function (callback, values, formulasJson) {
    try {
        var formulas = JSON.parse(formulasJson || '[]');
        var result = values.map(function (raw, i) {
            var x = raw === null || raw === undefined || raw === '' ? null : Number(raw);
            var out = { value: x };
            ((formulas && formulas[i]) || []).forEach(function (formula) {
                var args = formula.Value || [];
                if (rules.indexOf(formula.Name) < 0) {
                    args.forEach(function (expression) {
                        if (x !== null && String(expression || '').trim() !== '') {
                            x = Number(new Function('x', 'return (' + expression + ');')(x));
                        }
                    });
                    out.value = x;
                } else if (formula.Name === 'alarmlight') {
                    out.alarmlight = x !== null && bound(args[0]) !== null && x >= bound(args[0]);
                } else if (formula.Name !== 'noformula') {
                    var min = bound(args[0]), max = bound(args[1]);
                    out[formula.Name] = x !== null && ((min !== null && x < min) || (max !== null && x > max));
                }
            });
            return out;
        });
        callback(null, result);
    } catch (e) {
        callback(e);
    }
};
