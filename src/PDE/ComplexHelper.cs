/*
 * Adds an extension returning a complex number's squared magnitude, |z|^2.
 */
using System.Numerics;

namespace PDE {
    public static class ComplexHelper {
        public static double Norm(this Complex z){
			return z.Magnitude * z.Magnitude;
	}
    }
	
}
