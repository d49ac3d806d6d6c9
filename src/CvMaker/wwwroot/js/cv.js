function getCvAsPdf() {
    return html2pdf().set({ filename: "cv.pdf", html2canvas: { scrollY: 0 } }).from(document.getElementById("CvSummary")).save();
}
