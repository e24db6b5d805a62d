namespace RENDALOR.MolGraph.Smart {
    /// <summary>
    /// Represent high level logical operators to match items in expressions 
    /// </summary>
    public enum LogicalOperator {
        /// <summary>
        /// High logical operator conjunction (low and, operators and operands with the same value)
        /// </summary>
        Conjunction,
        /// <summary>
        /// Logical operator and
        /// </summary>
        And,
        /// <summary>
        /// High logical operator same as logical operator and
        /// </summary>
        HighAnd,
        /// <summary>
        /// Implicit logical operator and 
        /// </summary>
        ImplicitAnd,
        /// <summary>
        /// Logical operator or
        /// </summary>
        Or,
        /// <summary>
        /// Logical operator not
        /// </summary>
        Not,
        /// <summary>
        /// None not known logical operator
        /// </summary>
        None
    }

    /// <summary>
    /// Logical operator extension helper
    /// </summary>
    public static class LogicalOperatorExtensions {
        /// <summary>
        /// Create text representation in logical expression for input logical operator
        /// </summary>
        /// <param name="op">logical operator to verify</param>
        /// <returns>text value</returns>
        public static string ToDaylightRepresentation(this LogicalOperator op) {
            // Conjunction has no case and yields an empty string, like None and ImplicitAnd.
            string value = "";
            switch (op) {
                case LogicalOperator.And:
                    value = ";";
                    break;
                case LogicalOperator.HighAnd:
                    value = "&";
                    break;
                case LogicalOperator.Or:
                    value = ",";
                    break;
                case LogicalOperator.Not:
                    value = "!";
                    break;
                case LogicalOperator.None:
                case LogicalOperator.ImplicitAnd:
                    value = "";
                    break;
            }
            return value;
        }

        /// <summary>
        /// Detect logical operator by it's character, used in lexic analyz
        /// </summary>
        /// <param name="symbol">character to verify</param>
        /// <returns>logical operator</returns>
        public static LogicalOperator Operator(this char symbol) {
            // Inverse of ToDaylightRepresentation for the four one-character operators; any other
            // character gives None, never ImplicitAnd or Conjunction.
            switch (symbol) {
                case '!':
                    return LogicalOperator.Not;
                case '&':
                    return LogicalOperator.HighAnd;
                case ';':
                    return LogicalOperator.And;
                case ',':
                    return LogicalOperator.Or;
            }
            return LogicalOperator.None;
        }

        /// <summary>
        /// Detect if current logical operator is binary operator
        /// </summary>
        /// <param name="op">logical operator to verify</param>
        /// <returns>true if logcal operator is binary</returns>
        public static bool IsBinary(this LogicalOperator op) {
            // Conjunction, ImplicitAnd, And, HighAnd and Or count as binary, exactly the operators
            // IsUnary rejects.
            return op != LogicalOperator.None && op != LogicalOperator.Not;
        }

        /// <summary>
        /// Detect if current logical operator is unary operator
        /// </summary>
        /// <param name="op">logical operator to verify</param>
        /// <returns>true if logcal operator is unary</returns>
        public static bool IsUnary(this LogicalOperator op) {
            return op == LogicalOperator.Not || op == LogicalOperator.None;
        }
    }
}
